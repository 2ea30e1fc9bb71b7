/*
 * Holds the tuning values and current state of the squirrel's winter warmth as an
 * inspector-editable serialized class. Negative changes such as freezeIncValue, freezeForDrink and
 * freezeForDigging take warmth away, and positive ones add it.
 */
using UnityEngine;

// Winter warmth of the squirrel: curFreeze is the warmth left (full is warm, 0 hurts).
[System.Serializable]
public class FreezeStats
{
    public float curFreeze = 100;
    public float maxFreeze = 100;
    [Header("Outside: every freezeIncInterval seconds the cold adds freezeIncValue")]
    public float freezeIncInterval = 1f;
    public float freezeIncValue = -1f;
    [Header("Inside a house: warmth added every 0.1 s")]
    public float warmIncValue = 0.5f;
    [Header("Health lost on each cold step with no warmth left")]
    public int healthLostValue = 1;
    [Header("Warmth changes for drinking icy water and digging snow")]
    public float freezeForDrink = -10f;
    public float freezeForDigging = -5f;
    [Header("Frost textures: from which share of lost warmth each one shows")]
    public float[] freezeTextureEnableValues = { 0f, 0.35f, 0.7f };
    public int curFreezeTextureIndex = 0;
    public Texture[] freezeBodyTextures = new Texture[3];
    public Texture[] freezeWingsTextures = new Texture[3];
}
