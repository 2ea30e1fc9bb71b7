/*
 * Signs the player in to Google Play Games and, when that succeeds, initialises achievements and,
 * on the Main level, shows or hides each gold corn object.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

public class GPScript : MonoBehaviour 
{
    public bool authenticated;
    public bool authEnd;
	
	public void Awake()
	{
	}

    public void Authenticate()
    {
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate( (bool success) => {
            authenticated = success;
            if (authenticated)
            {
                // Visibility is refreshed only after a successful sign-in; each corn gets its
                // array index as its id and stays hidden if it is already picked or if 30 or more
                // gold corns have been collected.
                Managers.playerManager.achieveScript.Init();

                if (Managers.windowManager != null && Managers.windowManager.levelName == "Main")
                {
                    for (int i = 0; i < Managers.playerManager.goldCorns.Length; i++)
                    {
                        Managers.playerManager.goldCorns[i].cornId = i;

                        if (!Managers.playerManager.gpScript.authenticated ||
                            Managers.playerManager.goldCorns[i].isPiked ||
                            Managers.playerManager.curGoldCorns >= 30)
                        {
                            Managers.playerManager.goldCorns[i].gameObject.SetActive(false);
                        }
                        else
                        {
                            Managers.playerManager.goldCorns[i].gameObject.SetActive(true);
                        }

                    }
                }
            }
        });
        // Set as soon as the sign-in request is issued, outside the callback, so it does not say
        // whether sign-in succeeded.
        Managers.playerManager.gpScript.authEnd = true;
    }
   
} 
