/*
 * Runs the game's on-screen interface from one component. Awake loads saved progress, language and
 * control scheme from PlayerPrefs. Update keeps the layout and level timer current and pauses by
 * setting Time.timeScale to 0 whenever gameMode is false. OnGUI draws either the in-game HUD or
 * the menu screen named by the static menuMode string. Button layout comes from insm and YPlace,
 * which turn physical sizes into pixels, stack cnt buttons around centerY and write btn_width,
 * btn_height and btn_pus for the Rects that read them. In game, touches on the arrow cross set
 * keyforward and keyright, other drags change BallController.x and y, and purchases spend the
 * "Money" pref.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Menu : MonoBehaviour
{
    /// <summary>
    /// True while a level is playing, and also while arrow sizes are previewed from the joysettings
    /// screen; false shows the menus and freezes time in Update, and Escape sets it false.
    /// </summary>
    public static bool gameMode;
    /// <summary>
    /// Selects the menu screen drawn while not playing: "main", "levels", "top" or "options";
    /// "joysettings" is drawn whatever gameMode is.
    /// </summary>
    public static string menuMode = "main";
    public static string username = string.Empty;
    public static string strplus = string.Empty;
    public static int userID;
    /// <summary>
    /// Zero-based current level, saved under "Level"; labels show it plus one.
    /// </summary>
    public static int userlevel;
    /// <summary>
    /// Highest zero-based level reached, kept in "MAXLevel"; the levels screen shows buttons up to
    /// and including it.
    /// </summary>
    public static int usermaxlevel;   
    /// <summary>
    /// 1 picks the Russian text in translate, any other value the English.
    /// </summary>
    public static int userlang;
    public static int userlife;
    /// <summary>
    /// Control scheme from "joytype": 0 and 1 draw the arrow cross (only 0 lets drags outside it
    /// move BallController.x/y), 2 places both joystick objects at x 0, 3 makes every drag move
    /// BallController.x/y.
    /// </summary>
    public static int userjoy;
    /// <summary>
    /// Screen size last accepted by Update; a mismatch with Screen restarts the joySettings
    /// refresh.
    /// </summary>
    public static int userscr_width;
    public static int userscr_height;
    /// <summary>
    /// Set each in-game OnGUI pass: 1 for the up arrow, -1 for down, otherwise 0; keyright does the
    /// same for right and left.
    /// </summary>
    public static int keyforward;
    public static int keyright;
    public static int joy_maxtol = 120; // размер джойстика
    public static int joy_tol = 120; // размер джойстика
    public static int joy_pus = 5; // расстояние между джойстиками
    public static int joyOtstup = 10; // отступ от края до джойстика
    public static int btn_width = 300;
    public static int btn_height = 50;
    public static int btn_pus = 10;
    public static int joySettmp = 0; //счетчик
    /// <summary>
    /// Elapsed play time as mm:ss, rebuilt each Update while playing.
    /// </summary>
    public static string levelsectxt = string.Empty;
    public static int newpoz_i;
    public static int newpoz_j;
    public static int tmp_i;
    public static int tmp_j;
    public static int levelcristal = 0; //собрано кристаллов
    public static int i; //счетчик
    public static int j; //счетчик

    /// <summary>
    /// Top-results box: topplace1 is its y and topplace2 its height, both taken from YPlace on the
    /// "top" screen.
    /// </summary>
    public static int topplace1;
    public static int topplace2;
    /// <summary>
    /// Minutes and seconds split from the level timer or from a stored best time.
    /// </summary>
    public static int mm;
    public static int ss;

    /// <summary>
    /// Seconds played in the current level; Start zeroes it and it grows only while gameMode is
    /// true.
    /// </summary>
    public static float levelsec = 0;

    public static int showbanner = 0;

    public GUISkin customSkin;
    public GUIStyle levelStyle = new GUIStyle();
    public GUIStyle buttonStyle = new GUIStyle();
    /// <summary>
    /// Screen centre in pixels from joySettings; centerY sits 45 px below the true middle.
    /// </summary>
    public int centerX;
    public int centerY;

    public Transform lJoj;
    public Transform rJoj;
    /// <summary>
    /// Centre of the arrow cross in GUI pixels (origin top-left); the cross's outer edges end
    /// joyOtstup px from the right and bottom screen edges.
    /// </summary>
    public int joyX;
    public int joyY;
    public Texture tx_up;
    public Texture tx_down;
    public Texture tx_right;
    public Texture tx_left;

    public Texture texture_speed;
    public Texture texture_speeddisabled;
    public Texture texture_bomb;
    public Texture texture_bombdisabled;
    public Texture texture_cris;
    public Texture texture_crisdisabled;
    public Texture texture_port;
    public Texture texture_portdisabled;
    

    /// <summary>
    /// Arrow rectangles, rebuilt every in-game OnGUI pass from joyX, joyY, joy_tol and joy_pus and
    /// then reused for touch hit tests.
    /// </summary>
    public Rect joy_up;
    public Rect joy_down;
    public Rect joy_right;
    public Rect joy_left;
    /// <summary>
    /// One-based level number on the levels-grid button being drawn.
    /// </summary>
    public int tmplvl;
    /// <summary>
    /// joy_tol as it was before the slider ran, used to detect a slider change.
    /// </summary>
    public int tmpint;
    public int tmpoptions;
    public string tmpstr = string.Empty;
    /// <summary>
    /// First level row shown in the top list, kept as a whole number.
    /// </summary>
    public float vSbarValue;

    public Transform player;

    /// <summary>
    /// Returns rus only when userlang is 1; 0 or any other value gives eng.
    /// </summary>
    public virtual string translate(string eng, string rus) {
        return (userlang != 1) ? eng : rus;
    }


    /// <summary>
    /// Treats sm as centimetres: sm*10 gives millimetres and dpi/25.4 gives pixels per millimetre.
    /// Example: insm(5f) at 160 dpi is round(5*10*160/25.4) = round(314.96) = 315. When Screen.dpi
    /// reports 0 or less it falls back to 60 px per unit, so insm(5f) is 300.
    /// </summary>
    public virtual float insm(float sm) {
        return (Screen.dpi <= 0) ? sm * 60 : Mathf.Round(sm * 10 * Screen.dpi / 25.4f);
    }
   
    /// <summary>
    /// Returns the top y of button num (one-based) in a column of cnt buttons centred on centerY.
    /// As a side effect it resizes btn_width, btn_height and btn_pus: 5 by 0.8 units via insm,
    /// height shrunk to fit, gap a tenth of the height.
    /// </summary>
    public virtual float YPlace(int num, int cnt) {
        btn_width = (int)insm(5f);
        btn_height = (int)insm(0.8f);
        // btn_height / 10 is integer division, so Round receives a whole number; 48 gives 4.
        btn_pus = (int)Mathf.Round(btn_height / 10);

        if (btn_width > Screen.width)
        {
            btn_width = Screen.width;
        }

        // Shrinks the height so cnt buttons plus gaps fit in Screen.height minus 90 px;
        // (Screen.height - 90) / cnt is integer division.
        if (cnt*(btn_height+btn_pus) > Screen.height-90)
        {
            btn_height = (int)Mathf.Round((Screen.height - 90) / cnt - btn_pus);        
        }    

        // The gap is recomputed from the final height.
        btn_pus = (int)Mathf.Round(btn_height / 10);

        // The floors of 20 px height and 1 px gap apply after the fit, so on very short screens
        // the stack can run past the 90 px margin.
        if (btn_height < 20)
        {
            btn_height = 20;
        }

        if(btn_pus<1){
			btn_pus = 1;
		}

        // Example at 800 px high with dpi 0: height 48, gap 4, stack 48*6+4*5 = 308 and centerY
        // 445. YPlace(1, 6) = 445 + 0 - 154 = 291, and each later slot is 52 px lower.
        return centerY + Mathf.Round(Mathf.Round((btn_height + btn_pus) * (num - 1)) - 0.5f * Mathf.Round(btn_height * cnt + btn_pus * (cnt - 1)));
    }

    /// <summary>
    /// Recomputes screen centre, margin, cross position and arrow size. Awake calls it once, then
    /// Update calls it repeatedly while joySettmp is positive.
    /// </summary>
    public virtual void joySettings() {

        //пересчитываем размер джойстика
        centerX = (int)Mathf.Round(Screen.width / 2);
        centerY = (int)Mathf.Round(Screen.height / 2)+45;
        // The margin is a 30th of the shorter side, e.g. 720/30 = 24 on 1280x720.
        joyOtstup = (Screen.width>Screen.height) ? (int)Mathf.Round(Screen.height/30) : (int)Mathf.Round(Screen.width/30);
        // These use joy_tol as it stands before the reload below, so the first call positions the
        // cross with the field's previous value (120 at start) and a later call picks up the
        // loaded size. Example with joy_tol 100 on 1280x720: joyX = 1280-24-150-5 = 1101 and joyY
        // = 720-24-150-5 = 541.
        joyX = (int)Mathf.Round(Screen.width - joyOtstup - 1.5f * joy_tol - joy_pus);
        joyY = (int)Mathf.Round(Screen.height - joyOtstup - 1.5f * joy_tol - joy_pus);

        // A stored 0 means no saved size, both when it was never set and after Reset Arrows. The
        // default is then a sixth of the shorter side clamped to 60..100, e.g. 720/6 = 120 becomes
        // 100.
        joy_tol = PlayerPrefs.GetInt("joy_tol", 0);
        if (joy_tol == 0) {
            joy_tol = (Screen.width > Screen.height) ? (int)Mathf.Round(Screen.height / 6) : (int)Mathf.Round(Screen.width / 6);
            if (joy_tol < 60)
            {
                joy_tol = 60;
            }
            if (joy_tol > 100)
            {
                joy_tol = 100;
            }
        }
        // Any positive count makes Update call this method again every frame until the count
        // passes 30.
        joySettmp++;

    }

    /// <summary>
    /// Runs after Awake, so joyOtstup from Awake's joySettings call is already in place.
    /// </summary>
    public virtual void Start() {

        levelsec = 0;
        // Largest arrow size the slider allows: a third of the shorter side less both margins and
        // both gaps, so the 3x3 cross fits. Example at height 720 with joyOtstup 24 and joy_pus 5:
        // (720-48-10)/3 = 662/3 = 220 by integer division.
        joy_maxtol = ((Screen.width > Screen.height) ? (int)Mathf.Round((Screen.height - 2 * joyOtstup - 2 * joy_pus) / 3) : (int)Mathf.Round((Screen.width - 2 * joyOtstup - 2 * joy_pus) / 3));
        if (joy_maxtol < 60)
        {
            joy_maxtol = 60;
        }
        levelcristal = 0;
    }

    public virtual void Awake() {

        userlevel = PlayerPrefs.GetInt("Level", 0);
        userlang = PlayerPrefs.GetInt("Lang", 0);
        // Raises MAXLevel to the saved level, so the stored maximum is never below it.
        if (PlayerPrefs.GetInt("MAXLevel", 0) < userlevel)
        {
            PlayerPrefs.SetInt("MAXLevel", userlevel);
        }

        usermaxlevel = PlayerPrefs.GetInt("MAXLevel", 0);
        // Looks up the joystick objects by name; Update then moves them along x.
        lJoj = GameObject.Find("LeftJoystick").transform;
        rJoj = GameObject.Find("RightJoystick").transform;
        userjoy = PlayerPrefs.GetInt("joytype", 0);

        joySettings();
        // Speed and armor purchases are cleared on every scene load but bomb is not, and a kept
        // bomb replays its player animation here.
        PlayerPrefs.SetInt("speed", 0);
        PlayerPrefs.SetInt("armor", 0);
        if (PlayerPrefs.GetInt("bomb", 0) > 0)
        {
            GameObject.Find("Player").animation.PlayQueued("anim_player1", QueueMode.PlayNow);
        }
    }
   
    public virtual void Update() {
        // Fires on the first run (stored size 0), on any resize, and while joySettmp is counting.
        // Once the count passes 30 it resets and the current size is stored, so each resize gives
        // about 30 frames of re-layout.
        if (userscr_width != Screen.width || userscr_height != Screen.height || joySettmp > 0)
        {

            joySettings();

            if(joySettmp>30){
                joySettmp = 0;
                userscr_width = Screen.width;
			    userscr_height = Screen.height;
            }                          
		}

        if (gameMode) {
            Time.timeScale = 1;
            levelsec += Time.deltaTime;

            // Example: levelsec 125.7 gives mm 2 and ss 5, shown as "02:05".
            mm = Mathf.FloorToInt(levelsec / 60);
            if (mm < 10) {
                levelsectxt = "0" + mm + ":";
            } else {
                levelsectxt = mm + ":";
            }
            ss = Mathf.FloorToInt(levelsec - (mm * 60));
            if (ss < 10) {
                levelsectxt = levelsectxt + "0" + ss;
            } else {
                levelsectxt = levelsectxt + ss;
            }
            
            // Joystick objects sit at x 0 when in use and at x 100 otherwise: schemes 0 and 3 use
            // neither, 1 the left one, 2 both.
            if (userjoy == 0) {
                lJoj.position = new Vector3(100, lJoj.position.y, lJoj.position.z);
                rJoj.position = new Vector3(100, rJoj.position.y, rJoj.position.z);
            }
            if (userjoy == 1) {
                lJoj.position = new Vector3(0, lJoj.position.y, lJoj.position.z);
                rJoj.position = new Vector3(100, rJoj.position.y, rJoj.position.z);
            }
            if (userjoy == 2) {
                lJoj.position = new Vector3(0, lJoj.position.y, lJoj.position.z);
                rJoj.position = new Vector3(0, rJoj.position.y, rJoj.position.z);
            }
            if (userjoy == 3) {//gsensor
                lJoj.position = new Vector3(100, lJoj.position.y, lJoj.position.z);
                rJoj.position = new Vector3(100, rJoj.position.y, rJoj.position.z);
            }

        } else { //pause scene
            // Menus freeze scaled time. The joysettings preview sets gameMode true, so time runs
            // while it is shown.
            Time.timeScale = 0;
            lJoj.position = new Vector3(100, lJoj.position.y, lJoj.position.z);
            rJoj.position = new Vector3(100, rJoj.position.y, rJoj.position.z);
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Leaves the level for the menus without changing menuMode.
            gameMode = false;
        }

    }

    public virtual void OnGUI() {

        //pause in all scene
        levelStyle.fontSize = 18;
        levelStyle.fontStyle = FontStyle.Bold;
        levelStyle.normal.textColor = Color.white;
        GUI.Label(new Rect(10, 95, btn_width, btn_height), translate("Level: ", "Уровень: ") + (userlevel+1), levelStyle);

        GUI.skin = customSkin;


        //Joysttick settings tap
        if (menuMode == "joysettings") {
            #region joysettings
            //back
            if (GUI.Button(new Rect(centerX - Mathf.Round(btn_width / 2), YPlace(1, 6), btn_width, btn_height), translate("Back", "Назад"))) {
                // Back also clears gameMode, which the Arrows Settings button set to show the
                // arrow preview.
                gameMode = false;
                menuMode = "options";
            }
            levelStyle.fontSize = 18;
            //joystic size
            GUI.Box(new Rect(centerX - Mathf.Round(btn_width / 2), YPlace(2, 6), btn_width, btn_height), translate("Size:", "Размер стрелок:"));
            tmpint = joy_tol;
            
            // The slider runs from 40 to joy_maxtol, and its value is cut to an int each frame.
            joy_tol = (int)GUI.HorizontalSlider(new Rect(centerX - Mathf.Round(btn_width / 2) + 10, YPlace(2, 6) + Mathf.Round(btn_height / 2), btn_width - 20, Mathf.Round(btn_height / 2)), joy_tol, 40, joy_maxtol);
            if (GUI.Button(new Rect(centerX - Mathf.Round(btn_width / 2), YPlace(3, 6), btn_width, btn_height), translate("Reset Arrows", "Сбросить настройки"))) {
                // Saving 0 makes later loads fall back to the screen-based default rather than a
                // fixed number.
                PlayerPrefs.SetInt("joy_tol", 0);
                joy_tol = (Screen.width > Screen.height) ? (int)Mathf.Round(Screen.height / 6) : (int)Mathf.Round(Screen.width / 6);
                if (joy_tol < 60)
                {
                    joy_tol = 60;
                }
                if (joy_tol > 100)
                {
                    joy_tol = 100;
                }
                joyX = (int)Mathf.Round(Screen.width - joyOtstup - 1.5f * joy_tol - joy_pus);
                joyY = (int)Mathf.Round(Screen.height - joyOtstup - 1.5f * joy_tol - joy_pus);
                // Not a slider change, so the 0 saved above stays.
                tmpint = joy_tol;
            }
            // Only a slider move reaches here. The new size is saved and the cross is re-anchored
            // so its outer edges keep the same screen margin.
            if (tmpint != joy_tol)
            {
                PlayerPrefs.SetInt("joy_tol", joy_tol);
                tmpint = joy_tol;
                joyX = (int)Mathf.Round(Screen.width - joyOtstup - 1.5f * joy_tol - joy_pus);
                joyY = (int)Mathf.Round(Screen.height - joyOtstup - 1.5f * joy_tol - joy_pus);
            }
            #endregion    
        }

        //in game scene
        if (gameMode) {           
            #region game
            // Cleared each OnGUI pass, so an axis reads 0 unless a touch is on one of its arrows
            // in this pass.
            keyforward = 0;
            keyright = 0;
            // The score shown is the "Money" pref, the same value the purchases below spend.
            GUI.Label(new Rect(10, 115, btn_width, btn_height), translate("Score: ", "Очки: ") + PlayerPrefs.GetInt("Money", 0), levelStyle);

            // Three crystal slots 36 px apart; slot n lights once levelcristal reaches n, so 2
            // lights the first two.
            if (levelcristal < 1){
                GUI.Label(new Rect(10, 135, btn_width, btn_height), texture_crisdisabled);
			} else {
			    GUI.Label(new Rect(10, 135, btn_width, btn_height), texture_cris);
			}
		
			if (levelcristal < 2){
			    GUI.Label(new Rect(46, 135, btn_width, btn_height), texture_crisdisabled);
			}else{
			    GUI.Label(new Rect(46, 135, btn_width, btn_height), texture_cris);
			}
		
			if (levelcristal < 3){
			    GUI.Label(new Rect(82, 135, btn_width, btn_height), texture_crisdisabled);
			} else {
			    GUI.Label(new Rect(82, 135, btn_width, btn_height), texture_cris);
			}

            // Speed costs 500 and can be bought once per scene load, since Awake resets "speed";
            // otherwise its disabled picture is drawn instead of a button.
            if (PlayerPrefs.GetInt("Money", 0) >= 500 && PlayerPrefs.GetInt("speed", 0) == 0 )
            {
                if (GUI.Button(new Rect(10, 175, 60, 60), texture_speed))
                {
                    PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money", 0) - 500);
                    PlayerPrefs.SetInt("speed", 1);
                    if (PlayerPrefs.GetInt("bomb", 0) == 0)
                    {
                        // anim_player4 plays only when no bomb is held.
                        GameObject.Find("Player").animation.PlayQueued("anim_player4", QueueMode.PlayNow);
                    }
                    BallController.ballspeed = 50;
                }
            }
            else {
                GUI.Label(new Rect(10, 175, 60, 60), texture_speeddisabled);
            }


            // Bomb costs 300 and stays bought across loads; its animation depends on whether speed
            // is already held.
            if (PlayerPrefs.GetInt("Money", 0) >= 300 && PlayerPrefs.GetInt("bomb", 0) == 0)
            {
                if (GUI.Button(new Rect(10, 240, 60, 60), texture_bomb))
                {
                    PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money", 0) - 300);
                    PlayerPrefs.SetInt("bomb", 1);
                    if (PlayerPrefs.GetInt("speed", 0) == 0)
                    {
                        GameObject.Find("Player").animation.PlayQueued("anim_player1", QueueMode.PlayNow);
                    }
                    else {
                        GameObject.Find("Player").animation.PlayQueued("anim_player6", QueueMode.PlayNow);
                    }
                }
            }
            else
            {
                GUI.Label(new Rect(10, 240, 60, 60), texture_bombdisabled);
            }

            // Teleport costs 800 and can be bought again as long as money lasts.
            if (PlayerPrefs.GetInt("Money", 0) >= 800)
            {
                if (GUI.Button(new Rect(10, 305, 60, 60), texture_port))
                {
                    PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money", 0) - 800);
                    // Zeroing newpoz_i starts the search loop below.
                    newpoz_i = 0;
                    newpoz_j = 0;
                    // Retries random cells until one holds 0 in Creator.maze; column 0 is never
                    // accepted because newpoz_i == 0 keeps the loop going, and a maze with no free
                    // cell outside column 0 would loop forever.
                    while (newpoz_i == 0) {
                        tmp_i = UnityEngine.Random.Range(0,Creator.width);
                        tmp_j = UnityEngine.Random.Range(0, Creator.height);
                        if (Creator.maze[tmp_i, tmp_j] == 0) {
                            newpoz_i = tmp_i;
                            newpoz_j = tmp_j;
                        }
                    }
                    // Maps a maze cell to a world position at 3 units per cell plus fixed offsets,
                    // keeping the height. Example: cell (4, 7) gives x 1212 and z 921.
                    player.position = new Vector3(newpoz_i * 3 + 1200, player.position.y, newpoz_j*3+900);
                }
            }
            else
            {
                GUI.Label(new Rect(10, 305, 60, 60), texture_portdisabled);
            }





            //arrows

            if (BallController.isAndroidMode == true) {

                //arrows (joy or arrows))
                if (userjoy < 2) {

                    // A cross of four joy_tol squares around (joyX, joyY), each joy_pus away from
                    // the empty centre square. Example with joy_tol 100, joy_pus 5 and joyY 541:
                    // up spans y 386..486 and down spans 596..696.
                    joy_up = new Rect(Mathf.Round(joyX - 0.5f * joy_tol), Mathf.Round(joyY - 1.5f * joy_tol - joy_pus), joy_tol, joy_tol);
                    joy_down = new Rect(Mathf.Round(joyX - 0.5f * joy_tol), Mathf.Round(joyY + 0.5f * joy_tol + joy_pus), joy_tol, joy_tol);

                    joy_left = new Rect(Mathf.Round(joyX - 1.5f * joy_tol - joy_pus), Mathf.Round(joyY - 0.5f * joy_tol), joy_tol, joy_tol);
                    joy_right = new Rect(Mathf.Round(joyX + 0.5f * joy_tol + joy_pus), Mathf.Round(joyY - 0.5f * joy_tol), joy_tol, joy_tol);

                    GUI.DrawTexture(joy_up, tx_up);
                    GUI.DrawTexture(joy_down, tx_down);
                    GUI.DrawTexture(joy_right, tx_right);
                    GUI.DrawTexture(joy_left, tx_left);

                    //перемещаем ball 
                    int touchCount = Input.touchCount;
                    // Touches are handled in order, so when two touches hit arrows on the same
                    // axis the later one wins.
                    for (int i = 0; i < touchCount; i++) {
                        Touch theTouch = Input.GetTouch(i);
                        // Touch y counts from the bottom and GUI y from the top, so y is flipped
                        // before Contains.
                        Vector2 point = new Vector2(theTouch.position.x, Screen.height - theTouch.position.y);
                        // Quick reject against the cross's bounding square; touches outside it
                        // never test the arrows.
                        if (!(theTouch.position.x <= joyX - 1.5f * joy_tol - joy_pus || theTouch.position.x >= joyX + 1.5f * joy_tol + joy_pus || Screen.height - theTouch.position.y <= joyY - 1.5f * joy_tol - joy_pus || Screen.height - theTouch.position.y >= joyY + 1.5f * joy_tol + joy_pus)) {
                            if (joy_up.Contains(point)) { keyforward = 1; }
                            if (joy_down.Contains(point)) { keyforward = -1; }
                            if (joy_right.Contains(point)) { keyright = 1; }
                            if (joy_left.Contains(point)) { keyright = -1; }
                        } else {
                            //move camera
                            if (userjoy == 0) {
                                // Drag deltas are scaled by 0.15, and y is subtracted because
                                // touch y grows upward.
                                BallController.x = BallController.x + theTouch.deltaPosition.x * 0.15f;
                                BallController.y = BallController.y - theTouch.deltaPosition.y * 0.15f;
                            }
                        }
                    }
                }


                // Scheme 3 draws no arrows, so every touch adds its drag to BallController.x and
                // y.
                if (userjoy == 3) { //move camera on gsensor
                    int touchCount2 = Input.touchCount;
                    for (int j = 0; j < touchCount2; j++) {
                        Touch theTouch2 = Input.GetTouch(j);
                        BallController.x = BallController.x + theTouch2.deltaPosition.x * 0.15f;
                        BallController.y = BallController.y - theTouch2.deltaPosition.y * 0.15f;
                    }
                }
            }
            

            #endregion
        }
        //main
        else { 
            levelStyle.fontSize = 18;
            levelStyle.normal.textColor = Color.white;
            // Version label near the bottom-left, shown in the menu modes.
            GUI.Label(new Rect(5, Screen.height - 20, 200, 50), translate("Maze 3D v1.8", "Лабиринт 3D v1.8"), levelStyle);


            if (menuMode == "main") {
                #region main

                // Six buttons in YPlace slots 1..6. Each x reads btn_width before that row's
                // YPlace call refreshes it, so it uses the width from the previous call.
                if (GUI.Button(new Rect(centerX - Mathf.Round(btn_width / 2), YPlace(1, 6), btn_width, btn_height), translate("Start Game", "Старт игры"))) {
                    // Start only sets gameMode; the level already loaded stays as it is.
                    gameMode = true;
                }

                if (GUI.Button(new Rect(centerX - Mathf.Round(btn_width / 2), YPlace(2, 6), btn_width, btn_height), translate("Levels", "Уровни"))) {
                    menuMode = "levels";
                }
                if (GUI.Button(new Rect(centerX - Mathf.Round(btn_width / 2), YPlace(3, 6), btn_width, btn_height), translate("Options", "Настройки"))) {
                    menuMode = "options";
                }
                if (GUI.Button(new Rect(centerX - Mathf.Round(btn_width / 2), YPlace(4, 6), btn_width, btn_height), translate("Website", "Сайт игры"))) {
                    Application.OpenURL("http://mazegame.example/maze/");
                }

                if (GUI.Button(new Rect(centerX - Mathf.Round(btn_width / 2), YPlace(5, 6), btn_width, btn_height), translate("New game: Balance 3D", "Новая игра: Баланс 3D"))) {
                    Application.OpenURL("market://details?id=com.example.mazegame2");
                }

                if (GUI.Button(new Rect(centerX - Mathf.Round(btn_width / 2), YPlace(6, 6), btn_width, btn_height), translate("Exit", "Выход"))) {
                    Application.Quit();
                }
                #endregion
            }


            if (menuMode == "levels") {
                #region levels
                // Back and Results share the top row, each half of btn_width wide.
                if (GUI.Button(new Rect(centerX - Mathf.Round(btn_width / 2), YPlace(1, 7), Mathf.Round(btn_width / 2), btn_height), translate("Back", "Назад"))) {
                    menuMode = "main";
                }

                if (GUI.Button(new Rect(centerX, YPlace(1, 7), Mathf.Round(btn_width / 2), btn_height), translate("Results", "Результаты"))) {
                    menuMode = "top";
                }
                
                // Six rows of six. Row i uses YPlace slot i+1 and button j sits at centerX +
                // btn_width/3 - j*btn_width/6 with number i*6 - j, so j 0 is rightmost and the
                // numbers read left to right. Row 1 holds 1..6, with 6 at centerX + btn_width/3.
                for (i = 1; i < 7; i++){					
					for (j = 0; j < 6; j++){						
                        tmplvl = i * 6 - j;//levelplace
                        // With usermaxlevel 4, only buttons 1..5 are drawn.
                        if (tmplvl <= usermaxlevel + 1)  {
                            if (GUI.Button(new Rect(centerX - Mathf.Round(btn_width / 6) * j + Mathf.Round(btn_width / 3), YPlace(i + 1, 7), Mathf.Round(btn_width / 6), btn_height), tmplvl.ToString())) {
                                userlevel = tmplvl - 1;//local value -1 levels 0...36
                                PlayerPrefs.SetInt("Level", userlevel);
                                // Reloads scene 0, whose Awake reads the "Level" just saved.
                                Application.LoadLevel(0);
                            }
                        }                                             
					}
				}
                

                #endregion
            }
            if (menuMode == "top") {
                #region top

                // The box starts at row 2 and is six row spacings tall, e.g. 6*52 = 312 px with 52
                // px spacing.
                topplace1 = (int)YPlace(2, 7);
                topplace2 = (int)(YPlace(7, 7) - YPlace(1, 7));

                if (GUI.Button(new Rect(centerX - Mathf.Round(btn_width / 2), YPlace(1, 7), Mathf.Round(btn_width / 2), btn_height), translate("Back", "Назад"))) {
                    menuMode = "main";
                }

                if (GUI.Button(new Rect(centerX, YPlace(1, 7), Mathf.Round(btn_width / 2), btn_height), translate("Levels", "Уровни"))) {
                    menuMode = "levels";
                }

                GUI.Box(new Rect(centerX - Mathf.Round(btn_width / 2), topplace1, btn_width, topplace2), translate("Best results", "Лучшие результаты"));

                //scroll
                vSbarValue = Mathf.FloorToInt(GUI.VerticalScrollbar(new Rect(centerX + Mathf.Round(btn_width / 2) - 25, topplace1 + 10, 50, topplace2 - 20), vSbarValue, 1, 0, 36 - Mathf.FloorToInt((topplace2 - 20) / 20)));

                // The list shows floor((topplace2-20)/20) rows of 20 px starting at level
                // vSbarValue, and the scrollbar above tops out at 36 minus that count. Example
                // with topplace2 312: 292/20 = 14 rows and a scroll range of 0..22; j counts drawn
                // rows from 0 for their y.
                j = 0;
                for (i = (int)vSbarValue; i < vSbarValue + Mathf.FloorToInt((topplace2 - 20) / 20); i++) {

                    // TimeLevel keys are zero-based and hold whole seconds; 0 means no record.
                    if (PlayerPrefs.GetInt("TimeLevel" + i, 0) != 0) {

                        mm = Mathf.FloorToInt(PlayerPrefs.GetInt("TimeLevel" + i, 0) / 60);
                        if (mm < 10) {
                            tmpstr = "0" + mm + ":";
                        } else {
                            tmpstr = mm + ":";
                        }
                        ss = Mathf.FloorToInt(PlayerPrefs.GetInt("TimeLevel" + i, 0) - (mm * 60));
                        if (ss < 10) {
                            tmpstr = tmpstr + "0" + ss;
                        } else {
                            tmpstr = tmpstr + ss;
                        }

                    } else {
                        tmpstr = translate("No data", "Нет данных");
                    }
                                 
                    // The level number is shown one-based.
                    GUI.Label(new Rect(centerX - Mathf.Round(btn_width / 2) + 20, topplace1 + j * 20 + 20, btn_width - 40, 20), translate("Level ", "Уровень ") + (i + 1) + ". " + translate("Time: ", "Время: ") + tmpstr);
                    j++;
                }



                #endregion
            }
            if (menuMode == "options") {
                #region options
                if (GUI.Button(new Rect(centerX - Mathf.Round(btn_width / 2), YPlace(1, 8), btn_width, btn_height), translate("Back", "Назад"))) {
                    menuMode = "main";
                }

                //options -> joy type
                string[] options = new string[]{
				translate("Arrows (touch)", "Стрелки (touch)"),
				translate("Arrows (joy)", "Стрелки (джойстик)"),
				translate("2 joysticks", "2 джойстика"),
				translate("G-Sensor", "G-сенсор"),
				};

                // The grid index is the scheme number: 0 touch arrows, 1 joy arrows, 2 two
                // joysticks, 3 G-sensor. The grid is four button heights tall and starts at slot
                // 2.
                tmpoptions = userjoy;
                userjoy = GUI.SelectionGrid(new Rect(centerX - Mathf.Round(btn_width / 2), YPlace(2, 8), btn_width, 4 * btn_height), userjoy, options, 1);

                // Saved only when the selection changes.
                if (userjoy != tmpoptions) {
                    PlayerPrefs.SetInt("joytype", userjoy);
                    tmpoptions = userjoy;
                }

                //options -> lang
                string[] options2 = new string[]{
				"English",
				"Русский",
			};
                tmpoptions = userlang;
                // Index 0 is English and 1 Russian, matching translate; the grid starts at slot 6.
                userlang = GUI.SelectionGrid(new Rect(centerX - Mathf.Round(btn_width / 2), YPlace(6, 8), btn_width, 2 * btn_height), userlang, options2, 1);

                if (userlang != tmpoptions) {
                    PlayerPrefs.SetInt("Lang", userlang);
                    tmpoptions = userjoy;
                }

                // Arrow sizing only applies to schemes that draw arrows. Setting gameMode true
                // lets the arrow cross be drawn as a preview while the joysettings screen is
                // shown.
                if (userjoy < 2) {
                    if (GUI.Button(new Rect(centerX - Mathf.Round(btn_width / 2), YPlace(8, 8), btn_width, btn_height), translate("Arrows Settings", "Настроить стрелки"))) {
                        menuMode = "joysettings";
                        gameMode = true;
                    }
                }

                #endregion
            }

        }

    }
}
