namespace bradaTia
{
    /// <summary>
    /// What a debug key (gm.gmst_keydownX, gm.gmst_keydown) or a created button (gm_create_Button_exit2) runs.
    /// </summary>
    public delegate void gm_keydown_Action();
}
