/*
 * Draws an immediate-mode GUI overlay: a toggle button pinned to the bottom-right corner, a bar of
 * icon buttons that slides out beside it, and a settings dialog. Update eases rightSide between a
 * shown and a hidden offset each frame, and DrawButtons reads it to place the bar and its buttons,
 * so the row animates in and out. Opening the row schedules Pause to freeze time after 0.5 s, and
 * every path that closes the row or loads a level first puts timeScale back to 1. Awake must run
 * before OnGUI because it builds the play and pause images from textures, while Start computes the
 * dialog layout once from the screen size. Dialog values live in LevelInfo statics and are written
 * to PlayerPrefs and broadcast to other objects only when OK is pressed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Because of this attribute, Update and OnGUI also run in the editor, which is why Start and OnGUI
/// branch on Application.isEditor.
/// </summary>
[ExecuteInEditMode()]
public class MenuSettingManager : MonoBehaviour
{
    /// <summary>
    /// Picks the screen point that UpdateSettings turns into cornerPos, using GUI coordinates where
    /// y grows downward.
    /// </summary>
    public enum AlignmentScreenpoint
    {
        TopLeft = 0,
        TopMiddle = 1,
        TopRight = 2,
        LeftMiddle = 3,
        RightMiddle = 4,
        BottomLeft = 5,
        BottomMiddle = 6,
        BottomRight = 7
    }

    public Texture info;
    public GUISkin skin;

    /// <summary>
    /// Read by index: 0 play, 1 pause, 2 and 3 volume off and on, 4 info, 5 star, 6 exit, 7 back, 8
    /// restart, 9 settings, 10 logo, 11 badge; Start reads index 11, so fewer than twelve entries
    /// throws.
    /// </summary>
    public List<Texture> textures = new List<Texture>();
	
	public Texture bar;

    private bool isShowing;

    /// <summary>
    /// Cached result of the Instance getter, shared by all instances because it is static.
    /// </summary>
    private static SettingManager _instance;
    private GameObject manager;

    public AudioClip open;
    public AudioClip done;

    private GameObject paused;

    public bool hasExit = false;
    public bool hasAds = false;
    public bool hasLogo = false;

    /// <summary>
    /// Side length of each square icon button and the visible part of the bar; the full bar is
    /// width * widthMultiplier long.
    /// </summary>
    public float width = 50f;
    /// <summary>
    /// Animated x offset of the bar: -width when shown, -width * widthMultiplier when hidden, for
    /// example -50 and -400 with the defaults.
    /// </summary>
    private float rightSide = -150f;
    public float widthMultiplier = 8;
    /// <summary>
    /// Each button after the first is shifted left by margin * its index, so with 20 the third
    /// button moves 40 px.
    /// </summary>
    public int margin = 20;
    public bool hasVolume = true;
    public bool hasInfo = true;
    public bool hasStar = true;
    public bool hasBack = true;
    public bool hasRestart = true;

    private Rect bgrRect = new Rect();
    private Rect settingRect = new Rect();

    private bool showSettings;

    // Add more gui element offset with this value
    public Vector2 offset = new Vector2(0.0f, 0.0f);

    // calculated with an alignment and offset
    private Vector2 cornerPos = new Vector2(0.0f, 0.0f);
    private Vector2 relatePosition = new Vector2(0.0f, 0.0f);

    private Rect box;
    private Rect toggle;
    private Rect sens;

    private Rect guide;

    private Rect senstxt;
    private Rect ok;

    private GUIContent contentToggle;

    private GUIContent contentSensText;

    private GUIContent contentOK;

    private GUIContent contentGuide;

    private GUIContent contentBulletCamToggle;

    private GUIStyle guideStyle;

    private GUIContent pauseContent;
    private GUIContent playContent;

    private GUIContent contentHeyzapBadge;

    private Rect rectHeyzapBadge;

    private GUIContent contentLogo;

    private GUIContent contentHeyzapOnOff;

    private Rect rectLogo;

    private Rect rectHeyzapOnOff;

    private Rect rectBulletCam;

    private GameObject gray;

    private bool hide;

    /// <summary>
    /// Angle in degrees: it rotates the bar texture around pivot, and cos/sin of it set the
    /// direction in which the buttons are laid out.
    /// </summary>
    public float angle;

    public AlignmentScreenpoint ScreenpointToAlign;
    /// <summary>
    /// Set equal to relatePosition by UpdateSettings, so the bar rotates around the anchor point
    /// plus offset.
    /// </summary>
    private Vector2 pivot;

    /// <summary>
    /// Sets hide, which makes OnGUI skip all drawing; nothing in this class clears it again.
    /// </summary>
    private void Hide()
    {
        hide = true;
    }

    /// <summary>
    /// Finds the object named SettingManager or instantiates the prefab of that name from
    /// Resources, renaming the copy so later Find calls match it, then caches its component; the
    /// getter returns null if that object has no such component.
    /// </summary>
    public static SettingManager Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject newactor = GameObject.Find("SettingManager");
                if (!newactor)
                {
                    newactor = (GameObject) Instantiate(Resources.Load("SettingManager"));
                    newactor.name = "SettingManager";
                }

                _instance = newactor.GetComponent<SettingManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Caches scene objects by name (null when absent) and hides the paused overlay so the game
    /// starts unpaused.
    /// </summary>
    void Awake()
    {
        paused = GameObject.Find("paused");
        if (paused != null)
        {
            paused.guiTexture.enabled = false;
        }
        manager = GameObject.Find("Manager");

        pauseContent = new GUIContent(textures[1]);
        playContent = new GUIContent(textures[0]);

        gray = GameObject.Find("gray");
    }

    void Start()
    {
        contentLogo = new GUIContent(textures[10]);
        // Scales the logo to half the screen width, keeping its aspect: on an 800 px screen a
        // 200x100 image gets scale 2, giving a rect (200, 0, 400, 200).
        int logoWidth = Screen.width / 2;
        Vector2 size = skin.GetStyle("button").CalcSize(contentLogo);
        float scale = logoWidth / size.x;
        rectLogo = new Rect(Screen.width / 2 - logoWidth / 2, 0, logoWidth, size.y * scale);

        contentHeyzapBadge = new GUIContent(textures[11]);
        size = skin.GetStyle("button").CalcSize(contentHeyzapBadge);
        rectHeyzapBadge = new Rect(Screen.width - size.x, 0, size.x, size.y);

        // Pushes the loaded bulletCam flag into GunScript before any dialog change.
        GunScript.bulletCam = LevelInfo.bulletCam;

        contentToggle = new GUIContent("Show Frames Per Second");
        Vector2 sizeToggle = skin.GetStyle("toggle").CalcSize(contentToggle);
        contentHeyzapOnOff = new GUIContent("Heyzap Prompts");

        Vector2 sizeHeyzapOnOff = skin.GetStyle("toggle").CalcSize(contentHeyzapOnOff);

        contentSensText = new GUIContent("Touch Sensitivity");
        Vector2 sizeSensText = skin.GetStyle("label").CalcSize(contentSensText);

        contentBulletCamToggle = new GUIContent("BulletCam on Headshot");
        Vector2 sizeBulletCamToggle = skin.GetStyle("toggle").CalcSize(contentBulletCamToggle);

        // The dialog covers the middle 75% of the screen: 800x600 gives (100, 75, 600, 450).
        box = new Rect(Screen.width * 0.125f, Screen.height * 0.125f, Screen.width * 0.75f, Screen.height * 0.75f);

        // Controls start one fifth into the box and stack downward with 5 px gaps.
        toggle = new Rect(box.x + box.width / 5, box.y + box.height / 5, sizeToggle.x, sizeToggle.y);
        rectBulletCam = new Rect(toggle.x, toggle.y + toggle.height + 5, sizeBulletCamToggle.x, sizeBulletCamToggle.y);

        senstxt = new Rect(toggle.x + 10, rectBulletCam.y + rectBulletCam.height + 5, sizeSensText.x, sizeSensText.y);
        // The slider spans 75% of the box width and has the label's height.
        sens = new Rect(senstxt.x, senstxt.y + senstxt.height, box.width * 0.75f, senstxt.height);

        guideStyle = skin.GetStyle("guidebutton");
        contentGuide = new GUIContent("Tutorial");
        Vector2 sizeGuide = skin.GetStyle("button").CalcSize(contentGuide);

        // The tutorial button starts halfway down the slider's height.
        guide = new Rect(sens.x, sens.y + sens.height / 2, sizeGuide.x, sizeGuide.y);

        rectHeyzapOnOff = new Rect(sens.x, guide.y + guide.height + 10, sizeHeyzapOnOff.x, sizeHeyzapOnOff.y);

        contentOK = new GUIContent("OK");
        Vector2 sizeOK = skin.GetStyle("button").CalcSize(contentOK);

        // Places OK flush with the box's bottom-right corner.
        ok = new Rect(box.x + box.width - sizeOK.x, box.y + box.height - sizeOK.y, sizeOK.x, sizeOK.y);

        // Starts hidden; in the editor the row starts at the shown offset, and since isShowing is
        // then cleared, Update slides it away.
        rightSide = -width * widthMultiplier;

        if (Application.isEditor)
        {
            isShowing = true;
            rightSide = -width;
        }
        UpdateSettings();
        isShowing = false;
    }

    /// <summary>
    /// Exponential ease covering 10 * deltaTime of the remaining distance per frame, about one
    /// sixth at 60 fps; deltaTime is scaled, so the motion stops while timeScale is 0.
    /// </summary>
    void Update()
    {
        if (isShowing)
        {
            rightSide = Mathf.Lerp(rightSide, -width, 10f * Time.deltaTime);
        }
        else
        {
            rightSide = Mathf.Lerp(rightSide, -width * widthMultiplier, 10f * Time.deltaTime);
        }
    }

    void OnGUI()

    {
        // A depth of -1 draws this GUI above GUI with a higher depth.
        GUI.skin = skin;
		GUI.depth = -1;
        if (Application.isEditor)
        {
            // In the editor, recomputing the anchor on every GUI event makes inspector changes to
            // alignment and offset show at once; elsewhere it runs only in Start.
            UpdateSettings();
        }
        if (!hide)
        {
            DrawButtons();
        }
    }

    void DrawButtons()
    {
        // The widgets write directly to LevelInfo, so changes apply in memory immediately but are
        // stored and broadcast only by OK.
        if (showSettings)
        {
            GUI.Box(box, "Settings");
            LevelInfo.fps = GUI.Toggle(toggle, LevelInfo.fps, contentToggle);


            LevelInfo.bulletCam = GUI.Toggle(rectBulletCam, LevelInfo.bulletCam, contentBulletCamToggle);

            GUI.Label(senstxt, contentSensText);
            LevelInfo.sensitivity = GUI.HorizontalSlider(sens, LevelInfo.sensitivity, 0.5f, 4.0f);

            // Restores timeScale before loading, so the tutorial scene does not start frozen.
            if (GUI.Button(guide, contentGuide))
            {
                audio.PlayOneShot(done);
                Time.timeScale = 1.0f;
                Application.LoadLevel("tutorial");
            }

            if (GUI.Button(ok, contentOK))
            {
                audio.PlayOneShot(done);
                // The bools are stored as 1 or 0 ints; the Find call throws if no Manager object
                // exists.
                PlayerPrefs.SetInt("fps", (LevelInfo.fps) ? 1 : 0);

				PlayerPrefs.SetInt("bulletcam", (LevelInfo.bulletCam) ? 1 : 0);

                PlayerPrefs.SetFloat("sensitivity", LevelInfo.sensitivity);

                GameObject.Find("Manager").BroadcastMessage("SetSensitivity", LevelInfo.sensitivity);
				GunScript.bulletCam = LevelInfo.bulletCam;
                GameObject fps = GameObject.Find("fps");
                if (fps != null)
                {
                    fps.BroadcastMessage("SetFPS", LevelInfo.fps);
                }

                showSettings = false;
            }
        }

        // The bar is width * widthMultiplier long and width + 10 high, vertically centred on the
        // anchor's y.
        bgrRect.width = width * widthMultiplier;
        bgrRect.height = width + 10.0f;
        bgrRect.x = rightSide + relatePosition.x;
        bgrRect.y = -bgrRect.height / 2f + relatePosition.y;

        if (pauseContent == null)
        {
            pauseContent = new GUIContent(textures[1]);
        }

        // The toggle button is 10% of the screen width, with height from the texture's aspect: an
        // 800x600 screen and a 128x128 image give 80x80 at (720, 520).
        settingRect.width = Screen.width * 0.1f;
        float ratio = settingRect.width / pauseContent.image.width;
        settingRect.height = pauseContent.image.height * ratio;

        settingRect.x = Screen.width - settingRect.width;
        settingRect.y = Screen.height - settingRect.height;


        // If the bar would end left of the toggle button's right edge, it is moved to end 10 px
        // past it: width 50, multiplier 8 and that button give x = 800 + 10 - 400 = 410.
        if (bgrRect.x + bgrRect.width < settingRect.x + settingRect.width)
        {
            bgrRect.x = settingRect.x + settingRect.width + 10 - bgrRect.width;
        }

        // Only the bar texture is rotated; the matrix is restored so the buttons stay upright and
        // follow the same angle through cos/sin.
        Matrix4x4 matrixBackup = GUI.matrix;
        GUIUtility.RotateAroundPivot(angle, pivot);
        GUI.DrawTexture(bgrRect, bar);
        GUI.matrix = matrixBackup;

        // cnt is incremented before the first button, so the settings button gets a margin shift
        // of zero.
        int cnt = -1;
        Rect rectTmp = new Rect();
        rectTmp.width = width;
        rectTmp.height = rectTmp.width;
        if (isShowing && !showSettings)
        {
            Rect buttonRect = new Rect(rectTmp.x, rectTmp.y, rectTmp.width, rectTmp.height);
            // The row starts one button width along the angle from the toggle's centre; adding
            // (rightSide + width) along the angle is zero when fully shown, so the row slides with
            // the bar. At angle 180 the first button's x is 680 - 25 = 655, and the next is 605 -
            // 20 = 585.
            rectTmp.x = settingRect.x + settingRect.width * (0.5f + Mathf.Cos(angle * Mathf.PI / 180));
            rectTmp.y = settingRect.y + settingRect.width * (0.5f + Mathf.Sin(angle * Mathf.PI / 180));
            buttonRect.x = rectTmp.x - rectTmp.width / 2f + (rightSide + width) * Mathf.Cos(angle * Mathf.PI / 180) - margin * cnt;
            buttonRect.y = rectTmp.y - rectTmp.height / 2f + (rightSide + width) * Mathf.Sin(angle * Mathf.PI / 180);

            ++cnt;

            rectTmp.x = settingRect.x + settingRect.width * (0.5f + Mathf.Cos(angle * Mathf.PI / 180));
            rectTmp.y = settingRect.y + settingRect.width * (0.5f + Mathf.Sin(angle * Mathf.PI / 180));
            buttonRect.x = rectTmp.x - rectTmp.width / 2f + (rightSide + width) * Mathf.Cos(angle * Mathf.PI / 180) - margin * cnt;
            buttonRect.y = rectTmp.y - rectTmp.height / 2f + (rightSide + width) * Mathf.Sin(angle * Mathf.PI / 180);

            if (GUI.Button(buttonRect, new GUIContent(textures[9]), "trans_button"))
            {
                audio.PlayOneShot(done);
                showSettings = true;
            }
            

            if (hasInfo)
            {
                buttonRect.x = rectTmp.x - rectTmp.width / 2f + (rightSide + width) * Mathf.Cos(angle * Mathf.PI / 180) - margin * cnt;
                buttonRect.y = rectTmp.y - rectTmp.height / 2f + (rightSide + width) * Mathf.Sin(angle * Mathf.PI / 180);

                ++cnt;

                // Each enabled button advances by one width along the angle and increments cnt, so
                // disabled buttons leave no gap.
                rectTmp.x += rectTmp.width * Mathf.Cos(angle * Mathf.PI / 180);
                rectTmp.y += rectTmp.width * Mathf.Sin(angle * Mathf.PI / 180);
                buttonRect.x = rectTmp.x - rectTmp.width / 2f + (rightSide + width) * Mathf.Cos(angle * Mathf.PI / 180) - margin * cnt;
                buttonRect.y = rectTmp.y - rectTmp.height / 2f + (rightSide + width) * Mathf.Sin(angle * Mathf.PI / 180);


                if (GUI.Button(buttonRect, new GUIContent(textures[4]), "trans_button"))
                {
                    FlurryWrapper.SendEvent("Nav Info");
                    audio.PlayOneShot(done);
                    BroadcastMessage("InfoLevel");
                }
            }

            if (hasStar)
            {
                ++cnt;

                rectTmp.x += rectTmp.width * Mathf.Cos(angle * Mathf.PI / 180);
                rectTmp.y += rectTmp.width * Mathf.Sin(angle * Mathf.PI / 180);
                buttonRect.x = rectTmp.x - rectTmp.width / 2f + (rightSide + width) * Mathf.Cos(angle * Mathf.PI / 180) - margin * cnt;
                buttonRect.y = rectTmp.y - rectTmp.height / 2f + (rightSide + width) * Mathf.Sin(angle * Mathf.PI / 180);

                
                if (GUI.Button(buttonRect, new GUIContent(textures[5]), "trans_button"))
                {
                    FlurryWrapper.SendEvent("Nav Star");
                    audio.PlayOneShot(done);
                    Application.OpenURL("market://details?id=com.example.zombiegame");
                }
            }

            if (hasVolume)
            {
                ++cnt;

                rectTmp.x += rectTmp.width * Mathf.Cos(angle * Mathf.PI / 180);
                rectTmp.y += rectTmp.width * Mathf.Sin(angle * Mathf.PI / 180);
                buttonRect.x = rectTmp.x - rectTmp.width / 2f + (rightSide + width) * Mathf.Cos(angle * Mathf.PI / 180) - margin * cnt;
                buttonRect.y = rectTmp.y - rectTmp.height / 2f + (rightSide + width) * Mathf.Sin(angle * Mathf.PI / 180);

                // The icon shows the current sound state; a click flips both isSoundOn and isMute.
                Texture currentVolume = GameManager.isSoundOn ? textures[3] : textures[2];


                if (GUI.Button(buttonRect, new GUIContent(currentVolume), "trans_button"))
                {
                    GameManager.isSoundOn = !GameManager.isSoundOn;
                    GameManager.isMute = !GameManager.isMute;

                    if (GameManager.isSoundOn)
                    {
                        // The click sound plays only when turning sound on, since the listener is
                        // paused otherwise.
                        audio.PlayOneShot(done);
                        AudioListener.pause = false;
                        AudioListener.volume = 1.0f;
                        FlurryWrapper.SendEvent("Nav Voume On");
                    }
                    else
                    {
                        AudioListener.pause = true;
                        AudioListener.volume = 0.0f;
                        FlurryWrapper.SendEvent("Nav Voume Off");                       
                    }

					// Persists the new sound state as 1 or 0.
					PlayerPrefs.SetInt("sound", (GameManager.isSoundOn) ? 1 : 0);
                }
            }

            if (hasExit)
            {
                ++cnt;
                
                rectTmp.x += rectTmp.width * Mathf.Cos(angle * Mathf.PI / 180);
                rectTmp.y += rectTmp.width * Mathf.Sin(angle * Mathf.PI / 180);
                buttonRect.x = rectTmp.x - rectTmp.width / 2f + (rightSide + width) * Mathf.Cos(angle * Mathf.PI / 180) - margin * cnt;
                buttonRect.y = rectTmp.y - rectTmp.height / 2f + (rightSide + width) * Mathf.Sin(angle * Mathf.PI / 180);


                Texture currentExit = textures[6];

                if (GUI.Button(buttonRect, new GUIContent(currentExit), "trans_button"))
                {
                    FlurryWrapper.SendEvent("Nav Exit");
                    audio.PlayOneShot(done);
                    Application.Quit();
                }
            }
            if (hasRestart)
            {
                ++cnt;

                rectTmp.x += rectTmp.width * Mathf.Cos(angle * Mathf.PI / 180);
                rectTmp.y += rectTmp.width * Mathf.Sin(angle * Mathf.PI / 180);
                buttonRect.x = rectTmp.x - rectTmp.width / 2f + (rightSide + width) * Mathf.Cos(angle * Mathf.PI / 180) - margin * cnt;
                buttonRect.y = rectTmp.y - rectTmp.height / 2f + (rightSide + width) * Mathf.Sin(angle * Mathf.PI / 180);

                if (GUI.Button(buttonRect, new GUIContent(textures[8]), "trans_button"))
                {
                    FlurryWrapper.SendEvent("Nav Restart");
                    audio.PlayOneShot(done);

                    // Restores timeScale, then reloads the current level by index.
                    Time.timeScale = 1.0f;
                    Application.LoadLevel(Application.loadedLevel);
                }
            }
            if (hasBack)
            {
                ++cnt;

                rectTmp.x += rectTmp.width * Mathf.Cos(angle * Mathf.PI / 180);
                rectTmp.y += rectTmp.width * Mathf.Sin(angle * Mathf.PI / 180);
                buttonRect.x = rectTmp.x - rectTmp.width / 2f + (rightSide + width) * Mathf.Cos(angle * Mathf.PI / 180) - margin * cnt;
                buttonRect.y = rectTmp.y - rectTmp.height / 2f + (rightSide + width) * Mathf.Sin(angle * Mathf.PI / 180);


                if (GUI.Button(buttonRect, new GUIContent(textures[7]), "trans_button"))
                {
                    FlurryWrapper.SendEvent("Nav Back");
                    audio.PlayOneShot(done);
                    // Restores timeScale before returning to the main menu scene.
                    Time.timeScale = 1.0f;
                    Application.LoadLevel("mainmenu");
                }
            }
        }

        // The toggle button and logo are hidden while the dialog is open.
        if (!showSettings)
        {
            if (hasLogo)
            {
                GUI.Label(rectLogo, contentLogo);            
            }

            if (playContent == null)
            {
                Debug.Log("playContent");
            }
            if (pauseContent == null)
            {
                Debug.Log("pauseContent");
            }
            // Shows the play image while the row is open, and picks the click sound and overlay
            // visibility before isShowing flips.
            if (GUI.Button(settingRect, isShowing ? playContent : pauseContent, "trans_button"))
            {
                if (isShowing)
                {
                    audio.PlayOneShot(done);
                    if (paused != null) paused.guiTexture.enabled = false;
                }
                else
                {
                    audio.PlayOneShot(open);
                    if (paused != null) paused.guiTexture.enabled = true;
                }
                isShowing = !isShowing;
                if (isShowing)
                {
                    // The 0.5 s delay gives the slide about 30 frames at 60 fps to finish before
                    // timeScale 0 freezes Update's easing.
                    Invoke("Pause", 0.5f);

                    if (gray != null)
                    {
                        // A full-screen pixelInset turns the gray object into a screen-wide
                        // overlay; a zero rect hides it again.
                        gray.guiTexture.pixelInset = new Rect(
                            0, 0, Screen.width, Screen.height);                      
                    }

                    if (hasAds)
                    {
                        // Broadcasts SetAds to the Manager object cached in Awake, which must
                        // exist when hasAds is set.
                        manager.BroadcastMessage("SetAds", false);
                    }              
                }
                else
                {
                    if (gray != null)
                    {
                        gray.guiTexture.pixelInset = new Rect(
                            0, 0, 0, 0);                             
                    }

                    // Cancels a Pause still pending if the row closes within 0.5 s, so the game is
                    // not frozen after resuming.
                    CancelInvoke("Pause");
                    Time.timeScale = 1;
                    if (hasAds)
                    {
                        manager.BroadcastMessage("SetAds", true);
                    }
                }
                // Touch buttons under Manager hide while the row is open and show again when it
                // closes; those with off set are left untouched.
                TouchButton[] children = GameObject.Find("Manager").GetComponentsInChildren<TouchButton>();
                foreach (TouchButton item in children)
                {
                    if (!item.off)
                    {
                        item.show = !isShowing;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Receives the InfoLevel broadcast sent by the info button, since BroadcastMessage on this
    /// object reaches this component too.
    /// </summary>
    void InfoLevel()
    {
        StartCoroutine(MyLoadInfo());
    }

    void Pause()
    {
        Time.timeScale = 0;
    }

    /// <summary>
    /// Cancels any pending pause and restores timeScale first, because WaitForSeconds counts scaled
    /// time and would never end at timeScale 0.
    /// </summary>
    System.Collections.IEnumerator MyLoadInfo()
    {
        CancelInvoke("Pause");
        Time.timeScale = 1.0f;
        yield return new WaitForSeconds(0.3f);
        Application.LoadLevel("info");
    }

    /// <summary>
    /// Waits the given scaled seconds, then loads the level by build index.
    /// </summary>
    System.Collections.IEnumerator MyLoadLevel(float delay, int level)
    {
        yield return new WaitForSeconds(delay);
        Application.LoadLevel(level);
    }

    /// <summary>
    /// Maps the alignment to a screen point and adds offset: BottomRight on 800x600 with offset
    /// (-10, 0) gives relatePosition and pivot (790, 600).
    /// </summary>
    void UpdateSettings()
    {
        switch (ScreenpointToAlign)
        {
            case AlignmentScreenpoint.TopLeft:
                cornerPos = new Vector2(0.0f, 0.0f);
                break;

            case AlignmentScreenpoint.TopMiddle:
                cornerPos = new Vector2(Screen.width / 2f, 0.0f);
                break;

            case AlignmentScreenpoint.TopRight:
                cornerPos = new Vector2(Screen.width, 0.0f);
                break;

            case AlignmentScreenpoint.LeftMiddle:
                cornerPos = new Vector2(0.0f, Screen.height / 2f);
                break;

            case AlignmentScreenpoint.RightMiddle:
                cornerPos = new Vector2(Screen.width, Screen.height / 2f);
                break;

            case AlignmentScreenpoint.BottomLeft:
                cornerPos = new Vector2(0.0f, Screen.height);
                break;

            case AlignmentScreenpoint.BottomMiddle:
                cornerPos = new Vector2(Screen.width / 2f, Screen.height);
                break;

            case AlignmentScreenpoint.BottomRight:
                cornerPos = new Vector2(Screen.width, Screen.height);
                break;
        }

        relatePosition = cornerPos + offset;
        pivot = relatePosition;
    }
}
