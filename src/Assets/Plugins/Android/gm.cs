/*
 * Debugging and UI helpers for a Unity scene on Android: static methods log the active scene,
 * build hierarchy paths, dump or label every GameObject, hide or retext objects found by name, and
 * call methods on the current Android activity. Instance methods build RawImage objects and
 * buttons whose images arrive later through the LoadTheImage coroutine. They start that coroutine
 * on the MonoBehaviour passed to the constructor, so a gm must be built with a live MonoBehaviour
 * before any of them is used. The static theConTime counter is shared by every caller of
 * gmst_keydown and throttles its key checks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System;

namespace bradaTia
{
    public class gm : MonoBehaviour
    {
        /// <summary>
        /// Seconds left before gmst_keydown checks keys again. Starting at 1 allows the first check
        /// about one second after calls begin, and being static it is shared by all callers.
        /// </summary>
        static float theConTime = 1f;

        /// <summary>
        /// Host on which the image-loading coroutines run; it is set only by the constructor.
        /// </summary>
        private MonoBehaviour sbMonoBehaviour;

        /// <summary>
        /// Stores the MonoBehaviour that the gm_create methods use to start LoadTheImage.
        /// </summary>
        public gm(MonoBehaviour theMonoBehaviour)
        {
            sbMonoBehaviour = theMonoBehaviour;
        }

        public static void gmst_showNowSencen()
        {
            Scene theScene = SceneManager.GetActiveScene();
            Debug.Log(theScene.buildIndex + "==gmst_showNowSencen==" + theScene.name);
            Debug.Log(Application.unityVersion + "  ==Application.unityVersion==Application.version==" + Application.version);
            
        }

        /// <summary>
        /// Returns the object's hierarchy path, plus its label when a Text component is present;
        /// e.g. Label under Panel under Canvas with text Hi gives
        /// Canvas/Panel/Label----Text-&gt;Hi.
        /// </summary>
        public static string gmst_getThePath(GameObject theGameObject)
        {

            string resultPath = gmst_addParentsToPath(theGameObject, theGameObject.name);
            Text resultText = theGameObject.GetComponent<Text>();
            if (resultText != null)
            {
                resultPath = resultPath + "----Text->" + resultText.text;
            }
          
            return resultPath;
        }

        /// <summary>
        /// Recursively prepends each ancestor's name until it reaches a transform with no parent,
        /// so the root name ends up first; an object without a parent returns returnPath unchanged.
        /// </summary>
        static string gmst_addParentsToPath(GameObject theGameObject, string returnPath)
        {
            Transform parent = theGameObject.transform.parent;
            if (parent != null)
            {
                returnPath = parent.name + "/" + returnPath;
                returnPath = gmst_addParentsToPath(parent.gameObject, returnPath);
            }
            return returnPath;
        }


        /// <summary>
        /// 按住X键时触发！例子→gm.gmst_keydownX(() => { gm.gmst_showAll(); });
        /// </summary>
        public static void gmst_keydownX(gm_keydown_Action action)
        {
            // GetKey stays true on every frame while X is held, so the action runs once per call
            // for as long as the key stays down, with no throttle.
            if (Input.GetKey(KeyCode.X))
            {
                action();
            }
        }

        /// <summary>
        /// 每间隔10秒(time)响应一次按键D/P/S/…
        /// </summary>
        public static void gmst_keydown(gm_keydown_Action action)
        {
            // Counts down by frame time. While the count is at or above zero no key is checked;
            // while no key is pressed it keeps falling below zero, so the next press is answered
            // at once.
            theConTime = theConTime - Time.deltaTime;
            // Example: called every frame, the first check comes after about one second; pressing
            // D then sets the count to 10, so the next response to any key waits about ten
            // seconds.
            if (theConTime < 0)
            {
                // Each key is tested in its own if, so holding several of D, P, S and X in one
                // call runs every matching action, and each of them sets the count to 10.
                if (Input.GetKey(KeyCode.D))
                {
                    theConTime = 10f;
                    gmst_showAll();

                }
                if (Input.GetKey(KeyCode.P))
                {
                    theConTime = 10f;
                    gmst_showAllPath();
                }


                if (Input.GetKey(KeyCode.S))
                {
                    theConTime = 10f;
                    gmst_showNowSencen();

                }
                if (Input.GetKey(KeyCode.X))
                {
                    theConTime = 10f;
                    action();

                }
            }
            
        }

        public static void gmst_showAllPath()
        {

            string theArray = "";
            // FindObjectsOfTypeAll also returns inactive objects and loaded objects outside the
            // scene, such as prefab assets, so the list is longer than the visible hierarchy.
            GameObject[] allObjs = Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[];
            int index = 0;
            foreach (GameObject theGameObject in allObjs)
            {
                // print is the MonoBehaviour static that writes to the log; the index numbers each
                // object in array order.
                print(index + "==gmst_showAllPath==>" + gmst_getThePath(theGameObject));
                index++;
            }
            Debug.Log("-->" + theArray);
        }

        public static void gmst_showAll()
        {
            Debug.Log("gmst_showAll-------------->");
            string theArray = "";
            GameObject[] allObjs = Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[];
            foreach (GameObject theGameObject in allObjs)
            {
                

                // Only objects with a RectTransform get a visible label, but every object still
                // has its name appended below.
                if (theGameObject.GetComponent<RectTransform>() != null)
                {
                    // Objects created here are not in allObjs, which was fetched before the loop,
                    // so they are not labelled during this call; calling it again adds further
                    // labels.
                    GameObject obj = new GameObject("new=" + theGameObject.name);
                    obj.transform.parent = theGameObject.transform;
                    // The random offset spreads overlapping labels vertically: Random.value in
                    // 0..1 gives a local y between -30 and 30, e.g. 0.25 gives -15.
                    obj.transform.localPosition = new Vector3(0f, -30f + UnityEngine.Random.value * 60, 0f);

                    obj.AddComponent<Text>().text = "==" + theGameObject.name;
                    obj.GetComponent<Text>().color = new UnityEngine.Color(1f, 0f, 1f);
                    obj.GetComponent<Text>().fontSize = 12;
                    obj.GetComponent<Text>().horizontalOverflow = HorizontalWrapMode.Overflow; //允许左右不限
                    // Uses the first installed OS font, created at size 20, while the label keeps
                    // the fontSize of 12 set above.
                    obj.GetComponent<Text>().font = Font.CreateDynamicFontFromOSFont(Font.GetOSInstalledFontNames()[0], 20);
                }

                // Each name gets a leading bar, e.g. A and B give |A|B, and the whole string is
                // logged as one line after the loop.
                theArray = theArray + "|" + theGameObject.transform.name;
            }
            Debug.Log("-->" + theArray);
        }
        
		/// <summary>
		/// Hides an object by name. With a null parent it searches the scene with GameObject.Find,
		/// which only sees active objects; otherwise Transform.Find resolves the name or slash path
		/// among the parent's descendants, inactive ones included. A found object is deactivated,
		/// and a miss is only logged.
		/// </summary>
		public static void gmst_findTheGameObjMiLi(GameObject theGameObj, string theStringObj) {
			if (theGameObj == null) {
				Debug.Log ("findTheGameObjMiLi-->willFindThe-->" + theStringObj);	
				GameObject theGameObject = GameObject.Find (theStringObj);
				if (theGameObject != null) {
					Debug.Log ("findTheGameObjMiLi-->willFindThe-->success");
					theGameObject.SetActive (false);
				} else {
					Debug.Log ("findTheGameObjMiLi-->fail-->no GameOBJ-->" + theStringObj);	
				}
			} else {
				Debug.Log ("findTheGameObjMiLi-->transform.Find-->willFindThe-->" + theStringObj);	
				Transform theTransform = theGameObj.transform.Find (theStringObj);
				GameObject theGameObject = theTransform != null ? theTransform.gameObject : null;
				if (theGameObject != null) {
					Debug.Log ("findTheGameObjMiLi-->willFindThe-->success");
					theGameObject.SetActive (false);
				} else {
					Debug.Log ("findTheGameObjMiLi-->fail-->no GameOBJ-->" + theStringObj);	
				}
			}
		}

        
        public static void gmst_getTheButtonScript(GameObject the_gameObject)
        {
            // The object must carry a Button, since onClick is read from it directly.
            UnityEvent theButtonScriptEvent = the_gameObject.GetComponent<Button>().onClick;
            // Only persistent listeners, those set in the Inspector, are counted, so listeners
            // added through AddListener, like those on the buttons built below, are not listed.
            for (int i = 0; i < theButtonScriptEvent.GetPersistentEventCount(); i++)
            {
                Debug.Log("getTheButtonScript-->" + theButtonScriptEvent.GetPersistentTarget(i) + "." + theButtonScriptEvent.GetPersistentMethodName(i));
            }
            
        }

        public static void gmst_getGameObjectScript(GameObject the_gameObject)
        {
            if (the_gameObject == null)
            {
                Debug.Log("gm_getGameObjectScript-->fail-->no GameOBJ-->" );
            }
            else
            {
                // Lists every component, the Transform included, in the order GetComponents
                // returns them.
                Component[] theComponents = the_gameObject.transform.GetComponents(typeof(Component));
                for (int i = 0; i < theComponents.Length; i++)
                {
                    Debug.Log("getGameObjectScript-->" + theComponents[i]);
                }
            }


        }


        /// <summary>
        /// Finds the target the same way as gmst_findTheGameObjMiLi, sets its text and then
        /// optionally its alignment; it returns without change when the object or its Text is
        /// missing.
        /// </summary>
        public static void gmst_findChangeText2(GameObject theGameObj, string theStringObj, string theText, int mode = 0)
        {
            Text result_Text;
            if (theGameObj == null)
            {
                Debug.Log("gMi_findChangeText-->willFindThe-->" + theStringObj);
                GameObject theGameObject = GameObject.Find(theStringObj);
                if (theGameObject == null)
                {
                    Debug.Log("gMi_findChangeText-->fail-->no GameOBJ-->" + theStringObj);
                    return;
                }
                else
                {
                    result_Text = theGameObject.GetComponent<Text>();
                    if (result_Text == null)
                    {
                        Debug.Log("gMi_findChangeText-->fail-->no Text-->" + theStringObj);
                        return;
                    }
                }
            }
            else
            {
                Debug.Log("gMi_findChangeText-->transform.Find-->willFindThe-->" + theStringObj);
                Transform theTransform = theGameObj.transform.Find(theStringObj);
                if (theTransform == null)
                {
                    Debug.Log("gMi_findChangeText-->fail-->no GameOBJ-->" + theStringObj);
                    return;
                }
                else
                {
                    result_Text = theTransform.gameObject.GetComponent<Text>();
                    if (result_Text == null)
                    {
                        Debug.Log("gMi_findChangeText-->fail-->no Text-->" + theStringObj);
                        return;
                    }
                }
            }

            result_Text.text = theText;

            // Modes 1 to 9 walk the 3x3 anchor grid row by row, upper to lower and left to right,
            // e.g. 5 is MiddleCenter and 7 is LowerLeft; 0 or any other value keeps the current
            // alignment.
            switch (mode)
            {
                case 0:
                    break;
                case 1:
                    result_Text.alignment = TextAnchor.UpperLeft;
                    break;
                case 2:
                    result_Text.alignment = TextAnchor.UpperCenter;
                    break;
                case 3:
                    result_Text.alignment = TextAnchor.UpperRight;
                    break;
                case 4:
                    result_Text.alignment = TextAnchor.MiddleLeft;
                    break;
                case 5:
                    result_Text.alignment = TextAnchor.MiddleCenter;
                    break;
                case 6:
                    result_Text.alignment = TextAnchor.MiddleRight;
                    break;
                case 7:
                    result_Text.alignment = TextAnchor.LowerLeft;
                    break;
                case 8:
                    result_Text.alignment = TextAnchor.LowerCenter;
                    break;
                case 9:
                    result_Text.alignment = TextAnchor.LowerRight;
                    break;
            }



        }


        /// <summary>
        /// 创建一个新的图片GO
        /// </summary>
        public GameObject gm_create(string theName, Transform theParent, Vector3 theLocalPosition, string theUrl)
        {
            // The returned object has an empty RawImage until the coroutine finishes, and it stays
            // empty if the load fails.
            GameObject obj = new GameObject(theName);
            obj.transform.parent = theParent; //是父脚本对应的物体
            obj.transform.localPosition = theLocalPosition;
            obj.AddComponent<RawImage>();
            sbMonoBehaviour.StartCoroutine(LoadTheImage(theUrl, obj));
            return obj;
        }
        
        /// <summary>
        /// Builds an image button anchored between theAnchorMin and theAnchorMax with a centred
        /// pivot; clicking it calls u3dToJava_exit on the current Android activity.
        /// </summary>
        public GameObject gm_create_Button_exit(string theName, Transform theParent, Vector3 theLocalPosition, string theUrl,Vector2 theAnchorMin, Vector2 theAnchorMax)
        {
            GameObject obj = new GameObject(theName);
            obj.transform.parent = theParent; //是父脚本对应的物体
            obj.AddComponent<RectTransform>();
            obj.GetComponent<RectTransform>().anchorMin= theAnchorMin;
            obj.GetComponent<RectTransform>().anchorMax = theAnchorMax;
            obj.GetComponent<RectTransform>().pivot = new Vector2(0.5f,0.5f);
            obj.GetComponent<RectTransform>().localPosition = theLocalPosition;

            obj.AddComponent<RawImage>();
            Button theButton = obj.AddComponent<Button>();

            theButton.onClick.AddListener(delegate ()
            {
                Debug.Log("exit");
                
                // The using blocks release the Java references once the call returns.
                using (AndroidJavaClass jc2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc2.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("u3dToJava_exit");
                    }
                }
            });

            
            sbMonoBehaviour.StartCoroutine(LoadTheImage(theUrl, obj));
            return obj;
        }
        
        /// <summary>
        /// Same layout as gm_create_Button_exit, but a click runs the given action instead of
        /// calling into Java.
        /// </summary>
        public GameObject gm_create_Button_exit2(string theName, Transform theParent, Vector3 theLocalPosition, string theUrl, Vector2 theAnchorMin, Vector2 theAnchorMax,gm_keydown_Action action)
        {
            GameObject obj = new GameObject(theName);
            obj.transform.parent = theParent; //是父脚本对应的物体
            obj.AddComponent<RectTransform>();
            obj.GetComponent<RectTransform>().anchorMin = theAnchorMin;
            obj.GetComponent<RectTransform>().anchorMax = theAnchorMax;
            obj.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
            obj.GetComponent<RectTransform>().localPosition = theLocalPosition;

            obj.AddComponent<RawImage>();
            Button theButton = obj.AddComponent<Button>();

            theButton.onClick.AddListener(delegate ()
            {
                action();
            });

            sbMonoBehaviour.StartCoroutine(LoadTheImage(theUrl, obj));
            return obj;
        }

        /// <summary>
        /// 音乐按钮
        /// </summary>
        public void gm_create_Button_music(string theName, Transform theParent, Vector3 theLocalPosition, string theUrl, string theUrl2)
        {
            // Builds a toggle for global sound: theUrl is the icon shown with sound on, theUrl2
            // the icon shown with sound off.
            GameObject obj = new GameObject(theName);
            obj.transform.parent = theParent; //是父脚本对应的物体
            obj.transform.localPosition = theLocalPosition;
            obj.AddComponent<RawImage>();
            Button theButton = obj.AddComponent<Button>();

            theButton.onClick.AddListener(delegate ()
            {
                // Exact comparison: only a volume of exactly 1 is muted, and any other value is
                // set to 1. So from 0.5 the first click raises the volume and keeps the sound-on
                // icon, and the second click mutes.
                if (AudioListener.volume == 1)
                {
                    AudioListener.volume = 0;
                    sbMonoBehaviour.StartCoroutine(LoadTheImage(theUrl2, obj));
                }
                else
                {
                    AudioListener.volume = 1;
                    sbMonoBehaviour.StartCoroutine(LoadTheImage(theUrl, obj));
                }
            });

            // The starting icon follows the current volume, so any level above zero shows theUrl.
            if (AudioListener.volume > 0)
            {
                sbMonoBehaviour.StartCoroutine(LoadTheImage(theUrl, obj));
            }
            else
            {
                sbMonoBehaviour.StartCoroutine(LoadTheImage(theUrl2, obj));
            }
        }

        /// <summary>
        /// Like gm_create_Button_music, but anchored and returned. Anchors and position are set
        /// after the coroutines start; SetNativeSize in LoadTheImage runs only after the download
        /// yields, so it comes later.
        /// </summary>
        public GameObject gm_create_Button_music2(string theName, Transform theParent, Vector3 theLocalPosition,Vector2 anchorMin, Vector2 anchorMax, string theUrl, string theUrl2)
        {
            GameObject obj = new GameObject(theName);
            obj.transform.parent = theParent; //是父脚本对应的物体                                    

            obj.AddComponent<RawImage>();
            Button theButton = obj.AddComponent<Button>();

            theButton.onClick.AddListener(delegate ()
            {
                if (AudioListener.volume == 1)
                {
                    AudioListener.volume = 0;
                    sbMonoBehaviour.StartCoroutine(LoadTheImage(theUrl2, obj));
                }
                else
                {
                    AudioListener.volume = 1;
                    sbMonoBehaviour.StartCoroutine(LoadTheImage(theUrl, obj));
                }
            });

            if (AudioListener.volume > 0)
            {
                sbMonoBehaviour.StartCoroutine(LoadTheImage(theUrl, obj));
            }
            else
            {
                sbMonoBehaviour.StartCoroutine(LoadTheImage(theUrl2, obj));
            }
            // A RectTransform exists here because adding the RawImage adds one.
            obj.GetComponent<RectTransform>().anchorMin = anchorMin;
            obj.GetComponent<RectTransform>().anchorMax = anchorMax;

            obj.transform.localPosition = theLocalPosition;
            return obj;
        }

        // 异步加载图片，theUrl为异步加载的图片路径
        IEnumerator LoadTheImage(string theUrl, GameObject theGameOBJ)
        {
            Debug.Log("传入的URL：" + theUrl);
            WWW www=new WWW("jar:file://" +theUrl);
            yield return www;//反回www有：error和texture
            //判断图片是否加载成功，加载成功应用从www.texture获得 的true
            if (string.IsNullOrEmpty(www.error))
            {
                // On error nothing is applied or logged, and the object keeps whatever texture it
                // had.
                Texture texture = www.texture;
                theGameOBJ.GetComponent<RawImage>().texture = texture;//图片放到属性中
                                                         //将图片调整到原图大小，会发现图片的大小就会变为原图大小。
                theGameOBJ.GetComponent<RawImage>().SetNativeSize();
            }
        }

        //调用Android里的方法
        public static void gmst_sendMsgToAndroid(string methodName, string msg=null)
        {
            // Calls a method on the current Android activity through UnityPlayer. A null msg calls
            // it with no arguments and any other msg passes one string argument, so the Java side
            // needs the matching signature.
            Debug.Log ("SendMsgToAndroid " + methodName+" and msg is "+msg);  
            using (AndroidJavaClass jc2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc2.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    if (msg == null)
                    {
                        jo.Call(methodName);  
                    }else
                    {
                        jo.Call(methodName, msg);
                    }
                }
				
            }
        }


    }
}
