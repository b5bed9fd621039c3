/*
 * Keeps three ten-row score tables (novice, pro and doubles, numbered 0, 1 and 2) for each of
 * three sources, and slides the rows of those tables between parked and centred positions. The
 * local table comes from PlayerPrefs, and the all-time and weekly tables come from web requests.
 * Start loads the local tables, and then GetScores re-posts the best local scores and fetches each
 * mode's board, which populate_Global_list parses into display strings and "pass" marks.
 * Set_Game_Score saves a finished game locally and, through Set_Game_Score_Global, posts it when
 * it beats a global pass mark. Setup_Score_Display_Text copies one mode's strings into the
 * TextMesh rows, and Show_Score_List runs the slide between boards.
 */
using UnityEngine;
using System.Collections;

public class Score_Display_Anim : MonoBehaviour
{
    /// <summary>
    /// Supplies the DOUBLES_Mode and PROFESSIONAL_Mode flags that pick the table Set_Game_Score
    /// works on; DOUBLES_Mode is checked first, so it wins when both are set. Also receives
    /// clear_Display when a table is wiped.
    /// </summary>
    private Manager_Game c_GAME;
    /// <summary>
    /// Turns each stored score string into an int with val_de when loading, and each int score into
    /// the string stored in PlayerPrefs with val_en when saving.
    /// </summary>
    private TRIGS_LAW enc_script;

    /// <summary>
    /// Number of rows that are moved and that index moving_Element_* and the three position arrays,
    /// so each of those needs at least this many entries. animation_sequence uses total_moving - 1
    /// as its last index, so it needs a value of 1 or more.
    /// </summary>
    public int total_moving;
    /// <summary>
    /// mov_pos_middle is where the shown board ends up; move_pos_left and move_pos_right are the
    /// spots boards are parked at or slide in from, one position per row.
    /// </summary>
    public Vector3[] mov_pos_middle, move_pos_left, move_pos_right;

    [Header("Local Score")]
    public Transform[] moving_Element_L;
    public TextMesh[] score_disp_L;

    [Header("All Time Score")]
    public Transform[] moving_Element_A;
    public TextMesh[] score_disp_A;

    [Header("Weekly Score")]
    public Transform[] moving_Element_W;
    public TextMesh[] score_disp_W;

    /// <summary>
    /// Suffix D, N and P stand for the doubles, novice and pro tables, used for modes 2, 0 and 1.
    /// Each entry is one finished row of text, and " ..... " marks an empty row.
    /// </summary>
    private string[] Local_D = new string[10], AllTime_D = new string[10], Weekly_D = new string[10];
    private string[] Local_N = new string[10], AllTime_N = new string[10], Weekly_N = new string[10];
    private string[] Local_P = new string[10], AllTime_P = new string[10], Weekly_P = new string[10];

    //setup online stuff!!!
    private string global_board_control_url_SAVE = "http://www.highscores.example/theboard_S.php?";
    private string global_board_control_url_GET = "http://www.highscores.example/theboard_G.php";

    /// <summary>
    /// Per-mode endpoints ending in '?', so query pairs are appended directly: opt=1 with nme and
    /// scr posts a score, and opt=0 alone fetches the board.
    /// </summary>
    private string db_novice = "http://www.highscores.example/novice_data.php?";
    private string db_pro = "http://www.highscores.example/pro_data.php?";
    private string db_doubles = "http://www.highscores.example/doubles_data.php?";

    [Header("Score Display")]
    public int Pass_Mark_D;
    public int High_Index_D;
    /// <summary>
    /// Kept sorted low to high and filled from slot 0 upward, so zeros only sit above the used
    /// slots; Set_Game_Score relies on this when it looks for the first free slot.
    /// </summary>
    public int[] High_Scores_D;
    private string[] User_Names_D;
    public int Pass_Mark_N;
    public int High_Index_N;
    public int[] High_Scores_N;
    private string[] User_Names_N;
    public int Pass_Mark_P;
    public int High_Index_P;
    public int[] High_Scores_P;
    private string[] User_Names_P;

    private int score_set;

    /// <summary>
    /// The lowest score listed on each fetched board. A value of 0 means nothing has been parsed
    /// yet, so any positive game score beats it in Set_Game_Score_Global.
    /// </summary>
    private int Global_AllTime_pass_N, Global_Weekly_pass_N;
    private int Global_AllTime_pass_P, Global_Weekly_pass_P;
    private int Global_AllTime_pass_D, Global_Weekly_pass_D;

    private bool Global_Board_Available; //only allow submitting scores after a boards have been loaded

    /// <summary>
    /// g_mode is the board last passed to Setup_Score_Display_Text and is reused by
    /// clear_score_list. _anim_sel picks one of the four slides (0 to 3) in animation_sequence.
    /// </summary>
    private int g_mode, _anim_sel;

    void Awake()
    {
        // Both components are looked up on the object named "Manager" in Awake, so they exist
        // before Start runs populate_Score_list, which calls enc_script.
        c_GAME = GameObject.Find("Manager").GetComponent<Manager_Game>();
        enc_script = GameObject.Find("Manager").GetComponent<TRIGS_LAW>();

        // Creates key data_3 with 0 on first run; no other method here reads it.
        if (!PlayerPrefs.HasKey("data_3"))
        {
            PlayerPrefs.SetInt("data_3", 0);
        }
    }

    /// <summary>
    /// Sends three requests one after another, to the novice, pro and doubles endpoints in that
    /// order, each carrying the same name and score. Only the endpoint whose index equals mode gets
    /// the caller's u_weekly and u_alltime flags; the other two get 0 for both. Each successful
    /// reply is parsed into that mode's all-time and weekly rows.
    /// </summary>
    IEnumerator PostScores(string name, int score, int mode, int u_alltime, int u_weekly)
    {
        // EscapeURL keeps spaces, '&' or '=' in a player name from breaking the query string.
        string post_url = db_novice + "nme=" + WWW.EscapeURL(name) + "&scr=" + score + "&opt=1&u_Weekly=0&u_AllTime=0";
        if (mode == 0)
        {
            post_url = db_novice + "nme=" + WWW.EscapeURL(name) + "&scr=" + score + "&opt=1&u_Weekly=" + u_weekly + "&u_AllTime=" + u_alltime;
        }
        WWW hs_post = new WWW(post_url);
        // Yielding the WWW suspends the coroutine until the request completes, so the three
        // requests never overlap.
        yield return hs_post;

        // A reply counts only when it has text, has no error and is not the literal "no results".
        // Otherwise that mode's rows and pass marks keep their previous values, and
        // Global_Board_Available is left as it was.
        if (hs_post.text != null)
        {
            if (hs_post.error == null)
            {
                if (hs_post.text != "no results")
                {
                    Global_Board_Available = true;
                    populate_Global_list(hs_post.text, 0);
                    // Clearing the reference has no effect on the next request, because hs_post is
                    // reassigned below before it is used.
                    hs_post = null;
                }
            }
        }

        // Same pattern for the pro endpoint; it is reached even when the novice request failed.
        post_url = db_pro + "nme=" + WWW.EscapeURL(name) + "&scr=" + score + "&opt=1&u_Weekly=0&u_AllTime=0";
        if (mode == 1)
        {
            post_url = db_pro + "nme=" + WWW.EscapeURL(name) + "&scr=" + score + "&opt=1&u_Weekly=" + u_weekly + "&u_AllTime=" + u_alltime;
        }
        hs_post = null;
        hs_post = new WWW(post_url);
        yield return hs_post;

        if (hs_post.text != null)
        {
            if (hs_post.error == null)
            {
                if (hs_post.text != "no results")
                {
                    Global_Board_Available = true;
                    populate_Global_list(hs_post.text, 1);
                    hs_post = null;
                }
            }
        }

        // Same pattern for the doubles endpoint, whose reply fills the _D arrays.
        post_url = db_doubles + "nme=" + WWW.EscapeURL(name) + "&scr=" + score + "&opt=1&u_Weekly=0&u_AllTime=0";
        if (mode == 2)
        {
            post_url = db_doubles + "nme=" + WWW.EscapeURL(name) + "&scr=" + score + "&opt=1&u_Weekly=" + u_weekly + "&u_AllTime=" + u_alltime;
        }
        hs_post = null;
        hs_post = new WWW(post_url);
        yield return hs_post;

        if (hs_post.text != null)
        {
            if (hs_post.error == null)
            {
                if (hs_post.text != "no results")
                {
                    Global_Board_Available = true;
                    populate_Global_list(hs_post.text, 2);
                    hs_post = null;
                }
            }
        }
    }

    /// <summary>
    /// On startup, first re-posts each mode's best local score as an all-time candidate, then
    /// fetches all three boards. A High_Index of 0 is skipped, so a table with zero or one stored
    /// score posts nothing.
    /// </summary>
    IEnumerator GetScores()
    {
        if (High_Index_N > 0)
        {
            StartCoroutine(PostScores(User_Names_N[High_Index_N], High_Scores_N[High_Index_N], 0, 1, 0));
            // The 0.55 s wait only staggers the start of each PostScores coroutine; it does not
            // wait for it to finish, so its replies can arrive after the fetches below and
            // overwrite their rows.
            yield return new WaitForSeconds(0.55f);
        }
        if (High_Index_P > 0)
        {
            StartCoroutine(PostScores(User_Names_P[High_Index_P], High_Scores_P[High_Index_P], 1, 1, 0));
            yield return new WaitForSeconds(0.55f);
        }
        if (High_Index_D > 0)
        {
            StartCoroutine(PostScores(User_Names_D[High_Index_D], High_Scores_D[High_Index_D], 2, 1, 0));
            yield return new WaitForSeconds(0.55f);
        }

        // Because the endpoint already ends in '?', this query is "?&opt=0", which carries no name
        // or score.
        string get_url = db_novice + "&opt=0";
        WWW hs_get = new WWW(get_url);
        yield return hs_get;
        if (hs_get.text != null)
        {
            if (hs_get.error == null)
            {
                // Unlike PostScores, this sets the flag even on a "no results" reply. An empty
                // board therefore still enables posting, with its pass marks left at their earlier
                // values, which start at 0.
                Global_Board_Available = true;

                if (hs_get.text != "no results")
                {
                    populate_Global_list(hs_get.text, 0);
                }
            }
        }
        // Dropping the finished request before the next one; the variable is reused for the pro
        // fetch.
        hs_get = null;

        get_url = db_pro + "&opt=0";
        hs_get = new WWW(get_url);
        yield return hs_get;
        if (hs_get.text != null)
        {
            if (hs_get.error == null)
            {
                Global_Board_Available = true;

                if (hs_get.text != "no results")
                {
                    populate_Global_list(hs_get.text, 1);
                }
            }
        }
        hs_get = null;

        // The doubles fetch is last; its reply fills AllTime_D and Weekly_D.
        get_url = db_doubles + "&opt=0";
        hs_get = new WWW(get_url);
        yield return hs_get;
        if (hs_get.text != null)
        {
            if (hs_get.error == null)
            {
                Global_Board_Available = true;

                if (hs_get.text != "no results")
                {
                    populate_Global_list(hs_get.text, 2);
                }
            }
        }
    }

    void Start()
    {
        // Loads the tables and sets every row's text to " ..... " before the rows are parked, and
        // also starts the network fetch.
        populate_Score_list();

        //reset score list on instantiation
        Reset_Score_List();
    }

    // FUNCTIONS *****************************************************************************

    //general functions
    public void Reset_Score_List()
    {
        // Stopping by name matches only the string-started coroutine from Show_Score_List; a slide
        // still running would otherwise move rows back out of their parked spots on the next
        // frame.
        StopCoroutine("animation_sequence");

        // Parks all three boards at the left positions, row by row.
        for (int i = 0; i < total_moving; i++)
        {
            moving_Element_L[i].localPosition = move_pos_left[i];
            moving_Element_A[i].localPosition = move_pos_left[i];
            moving_Element_W[i].localPosition = move_pos_left[i];
        }
    }

    /// <summary>
    /// Rows are not refreshed when the arrays change, so this must be called again after
    /// Set_Game_Score, clear_score_list or a finished fetch to show new text. A board outside 0 to
    /// 2 changes no text but is still stored in g_mode.
    /// </summary>
    public void Setup_Score_Display_Text(int board)
    {
        g_mode = board;

        for (int i = 0; i < 10; i++)
        {
            if (board == 0)
            {
                score_disp_W[i].text = Weekly_N[i];
                score_disp_L[i].text = Local_N[i];
                score_disp_A[i].text = AllTime_N[i];
            }
            else if (board == 1)
            {
                score_disp_W[i].text = Weekly_P[i];
                score_disp_L[i].text = Local_P[i];
                score_disp_A[i].text = AllTime_P[i];
            }
            else if (board == 2)
            {
                score_disp_W[i].text = Weekly_D[i];
                score_disp_L[i].text = Local_D[i];
                score_disp_A[i].text = AllTime_D[i];
            }
        }
    }

    /// <summary>
    /// Wipes only the local table of the last displayed mode (g_mode), in memory and in
    /// PlayerPrefs; the global boards are untouched.
    /// </summary>
    public void clear_score_list()
    {
        c_GAME.clear_Display(g_mode);

        for (int i = 0; i < 10; i++)
        {
            if (g_mode == 0)
            {
                // The key layout is: novice scores data_10 to data_19 and names data_20 to
                // data_29; doubles 30 to 39 and 40 to 49; pro 50 to 59 and 60 to 69. The score
                // keys get the plain string "0".
                PlayerPrefs.SetString("data_" + (10 + i), "0");
                PlayerPrefs.SetString("data_" + (20 + i), string.Empty);
                High_Index_N = 0; High_Scores_N[i] = 0; User_Names_N[i] = string.Empty;
                Local_N[i] = " ..... ";
            }
            if (g_mode == 1)
            {
                PlayerPrefs.SetString("data_" + (50 + i), "0");
                PlayerPrefs.SetString("data_" + (60 + i), string.Empty);
                High_Index_P = 0; High_Scores_P[i] = 0; User_Names_P[i] = string.Empty;
                Local_P[i] = " ..... ";
            }
            if (g_mode == 2)
            {
                PlayerPrefs.SetString("data_" + (30 + i), "0"); 
                PlayerPrefs.SetString("data_" + (40 + i), string.Empty);
                High_Index_D = 0; High_Scores_D[i] = 0; User_Names_D[i] = string.Empty;
                Local_D[i] = " ..... ";
            }
        }

        // All three pass marks are read again, but only the cleared mode's value changes, to 0.
        Pass_Mark_N = High_Scores_N[0];
        Pass_Mark_P = High_Scores_P[0];
        Pass_Mark_D = High_Scores_D[0];

        // Pushes the " ..... " rows to the screen for the cleared mode.
        Setup_Score_Display_Text(g_mode);
    }

    // save & load
    private void populate_Score_list()
    {
        // Posting stays off until a fetch started at the end of this method gets a reply.
        Global_Board_Available = false;

        // Fresh ten-slot arrays replace any values set in the inspector, which is why the loops
        // below can index 0 to 9.
        High_Scores_N = new int[10];
        User_Names_N = new string[10];
        High_Scores_D = new int[10];
        User_Names_D = new string[10];
        High_Scores_P = new int[10];
        User_Names_P = new string[10];

        // Load and setup scores
        for (int i = 0; i < 10; i++)
        {
            // Every row shows " ..... " until a stored score or a board reply fills it.
            score_disp_W[i].text = " ..... ";
            score_disp_L[i].text = " ..... ";
            score_disp_A[i].text = " ..... ";

            Local_D[i] = " ..... "; Local_N[i] = " ..... "; Local_P[i] = " ..... ";
            AllTime_D[i] = " ..... "; AllTime_N[i] = " ..... "; AllTime_P[i] = " ..... ";
            Weekly_D[i] = " ..... "; Weekly_N[i] = " ..... "; Weekly_P[i] = " ..... ";

            // The name key decides whether a slot exists. If it is missing, both keys are written
            // empty so the slot exists on the next launch; the score reads as 0 here.
            if (PlayerPrefs.HasKey("data_" + (60 + i)))
            {
                // Scores under 10 get one leading zero, so 7 shows as "07" and 42 as "42"; a name
                // ABC with score 7 becomes "ABC ..... 07". Slots whose score is 0 or less keep "
                // ..... ".
                int pre_val = enc_script.val_de(PlayerPrefs.GetString("data_" + (50 + i)));
                if (pre_val > 0)
                {
                    // Overwritten for every positive slot, so it ends at the last one, which is
                    // the best score in an ascending table.
                    High_Index_P = i;

                    string zero_set = string.Empty + pre_val;
                    if (pre_val < 10)
                    {
                        zero_set = "0" + pre_val;
                    }
                    Local_P[i] = PlayerPrefs.GetString("data_" + (60 + i)) + " ..... " + zero_set;
                }
                High_Scores_P[i] = pre_val;

                User_Names_P[i] = PlayerPrefs.GetString("data_" + (60 + i));
            }
            else
            {
                High_Scores_P[i] = 0;
                User_Names_P[i] = string.Empty;

                PlayerPrefs.SetString("data_" + (50 + i), string.Empty);
                PlayerPrefs.SetString("data_" + (60 + i), string.Empty);
            }

            // Same load for the doubles keys (scores data_30 onward, names data_40 onward).
            if (PlayerPrefs.HasKey("data_" + (40 + i)))
            {
                int pre_val = enc_script.val_de(PlayerPrefs.GetString("data_" + (30 + i)));
                if (pre_val > 0)
                {
                    High_Index_D = i;

                    string zero_set = string.Empty + pre_val;
                    if (pre_val < 10)
                    {
                        zero_set = "0" + pre_val;
                    }
                    Local_D[i] = PlayerPrefs.GetString("data_" + (40 + i)) + " ..... " + zero_set;
                }
                High_Scores_D[i] = pre_val;

                User_Names_D[i] = PlayerPrefs.GetString("data_" + (40 + i));
            }
            else
            {
                High_Scores_D[i] = 0;
                User_Names_D[i] = string.Empty;

                PlayerPrefs.SetString("data_" + (30 + i), string.Empty);
                PlayerPrefs.SetString("data_" + (40 + i), string.Empty);
            }

            // Same load for the novice keys (scores data_10 onward, names data_20 onward).
            if (PlayerPrefs.HasKey("data_" + (20 + i)))
            {
                int pre_val = enc_script.val_de(PlayerPrefs.GetString("data_" + (10 + i)));
                if (pre_val > 0)
                {
                    High_Index_N = i;

                    string zero_set = string.Empty + pre_val;
                    if (pre_val < 10)
                    {
                        zero_set = "0" + pre_val;
                    }
                    Local_N[i] = PlayerPrefs.GetString("data_" + (20 + i)) + " ..... " + zero_set;
                }
                High_Scores_N[i] = pre_val;

                User_Names_N[i] = PlayerPrefs.GetString("data_" + (20+i));
            }
            else
            {
                High_Scores_N[i] = 0;
                User_Names_N[i] = string.Empty;

                PlayerPrefs.SetString("data_" + (10+i), string.Empty);
                PlayerPrefs.SetString("data_" + (20+i), string.Empty);
            }
        }

        // Slot 0 holds the lowest kept score, so it becomes each mode's pass mark.
        Pass_Mark_N = High_Scores_N[0];
        Pass_Mark_P = High_Scores_P[0];
        Pass_Mark_D = High_Scores_D[0];

        // Started after the local tables are loaded, because GetScores reads High_Index_* and the
        // name and score arrays.
        StartCoroutine(GetScores());
    }

    //Online Global Board Functions
    private void populate_Global_list(string global_data, int mode)
    {
        // Parses a board reply. "@Name@" selects the board: the text between the two '@' must be
        // "AllTime" or "Weekly". Each following ">text~score<" is one row, and the row count
        // restarts at every board header. For ">ABC~120<", the row text becomes "ABC 120" because
        // '~' turns into a space, score_got becomes "120", and 120 can lower that board's pass
        // mark.
        string text_use = global_data;
        int buffer_length = global_data.Length;
        string[] temp_score_all = new string[10];
        string[] temp_score_wkl = new string[10];

        string score_got = string.Empty;
        int list_got_count = 0;
        bool setter_start = false;
        int open_line = 0;
        string board_got = string.Empty;
        bool capture_score_name = false;
        bool capture_score_nest = false;

        // The pass marks of the parsed mode start again from 0, so they reflect only this reply.
        if (mode == 0)
        {
            Global_AllTime_pass_N = 0;
            Global_Weekly_pass_N = 0;
        }
        else if (mode == 1)
        {
            Global_AllTime_pass_P = 0;
            Global_Weekly_pass_P = 0;
        }
        else if (mode == 2)
        {
            Global_AllTime_pass_D = 0;
            Global_Weekly_pass_D = 0;
        }

        for (int i = 0; i < buffer_length; i++)
        {
            // The first '@' starts collecting the board name; the second ends it and resets the
            // row count, so each board fills its own ten slots.
            if (text_use[i] == '@' && open_line < 2)
            {
                open_line++;
                if (open_line == 2)
                {
                    setter_start = false;
                    open_line = 0;
                    list_got_count = 0;
                }
                else if (!setter_start)
                {
                    setter_start = true;
                    board_got = string.Empty;
                }
            }
            else if (setter_start)
            {
                board_got += text_use[i];
            }
            else if (text_use[i] == '>' && !capture_score_nest)
            {
                // '>' opens a row; the score text is cleared so it holds only what follows this
                // row's '~'.
                capture_score_nest = true;
                capture_score_name = false;
                score_got = string.Empty;
            }
            else if (capture_score_nest && text_use[i] != '<')
            {
                // Rows past the tenth fail this range check and are dropped, although their scores
                // are still parsed for the pass mark.
                bool slot_in_range = list_got_count >= 0 && list_got_count < temp_score_all.Length;
                if (text_use[i] == '~') //capture name
                {
                    capture_score_name = true;
                    if (board_got == "AllTime" && slot_in_range)
                    {
                        // Rows fill from slot 9 downward: the first row goes to slot 9, the second
                        // to 8, and so on. A slot starts as null, and appending to it yields the
                        // text.
                        temp_score_all[(9 - list_got_count)] += ' ';
                    }
                    else if (board_got == "Weekly" && slot_in_range)
                    {
                        temp_score_wkl[(9 - list_got_count)] += ' ';
                    }
                }
                else
                {
                    if (board_got == "AllTime" && slot_in_range)
                    {
                        temp_score_all[(9 - list_got_count)] += text_use[i];
                    }
                    else if (board_got == "Weekly" && slot_in_range)
                    {
                        temp_score_wkl[(9 - list_got_count)] += text_use[i];
                    }
                    // Only characters after '~' are collected as the score; the name part before
                    // it is not.
                    if (capture_score_name)
                    {
                        score_got += text_use[i];
                    }
                }
            }
            else if (text_use[i] == '<')
            {
                capture_score_nest = false;
                int total_num = 0;
                try
                {
                    // A score that is not a whole number throws here. The empty catch skips it,
                    // and the count below still moves to the next slot.
                    total_num = int.Parse(score_got);

                    if (mode == 0)
                    {
                        if (board_got == "AllTime")
                        {
                            // Keeps the lowest score seen on each board. For example, rows with
                            // 300, 120 and 250 leave the pass mark at 120.
                            if (Global_AllTime_pass_N == 0 || (Global_AllTime_pass_N > 0 && total_num < Global_AllTime_pass_N))
                            {
                                Global_AllTime_pass_N = total_num;
                            }
                        }
                        else if (board_got == "Weekly")
                        {
                            if (Global_Weekly_pass_N == 0 || (Global_Weekly_pass_N > 0 && total_num < Global_Weekly_pass_N))
                            {
                                Global_Weekly_pass_N = total_num;
                            }
                        }
                    }
                    else if (mode == 1)
                    {
                        if (board_got == "AllTime")
                        {
                            if (Global_AllTime_pass_P == 0 || (Global_AllTime_pass_P > 0 && total_num < Global_AllTime_pass_P))
                            {
                                Global_AllTime_pass_P = total_num;
                            }
                        }
                        else if (board_got == "Weekly")
                        {
                            if (Global_Weekly_pass_P == 0 || (Global_Weekly_pass_P > 0 && total_num < Global_Weekly_pass_P))
                            {
                                Global_Weekly_pass_P = total_num;
                            }
                        }
                    }
                    else if (mode == 2)
                    {
                        if (board_got == "AllTime")
                        {
                            if (Global_AllTime_pass_D == 0 || (Global_AllTime_pass_D > 0 && total_num < Global_AllTime_pass_D))
                            {
                                Global_AllTime_pass_D = total_num;
                            }
                        }
                        else if (board_got == "Weekly")
                        {
                            if (Global_Weekly_pass_D == 0 || (Global_Weekly_pass_D > 0 && total_num < Global_Weekly_pass_D))
                            {
                                Global_Weekly_pass_D = total_num;
                            }
                        }
                    }
                }
                catch { }
                // Advances to the next slot after each '<', whether or not the score parsed.
                list_got_count++;
            }
        }

        bool first_entry = false; int first_element = 0;
        bool first_entry_2 = false; int first_element_2 = 0;

        // Shifts the filled slots down to index 0 and blanks the rest. With three rows received,
        // slots 9, 8 and 7 are filled and first_element becomes 7, so slots 7, 8 and 9 land at 0,
        // 1 and 2; board[0] is therefore the last row received. The nulls at i = 0 to 6 blank
        // slots 9 down to 3.
        for (int i = 0; i < 10; i++)
        {
            if (mode == 0) //Novice
            {
                // A slot that was never appended to stays null; this marks the first slot the
                // reply reached.
                if (temp_score_all[i] != null)
                {
                    if (!first_entry)
                    {
                        first_entry = true;
                        first_element = i;
                    }
                    AllTime_N[i - first_element] = temp_score_all[i];
                }
                else
                {
                    AllTime_N[(9 - i)] = " ..... ";
                }

                if (temp_score_wkl[i] != null)
                {
                    if (!first_entry_2)
                    {
                        first_entry_2 = true;
                        first_element_2 = i;
                    }

                    // The weekly rows use their own start index, since the two boards can hold
                    // different numbers of rows.
                    Weekly_N[i - first_element_2] = temp_score_wkl[i];
                }
                else
                {
                    Weekly_N[(9 - i)] = " ..... ";
                }
            }

            else if (mode == 1) //Pro
            {
                if (temp_score_all[i] != null)
                {
                    if (!first_entry)
                    {
                        first_entry = true;
                        first_element = i;
                    }

                    AllTime_P[i - first_element] = temp_score_all[i];
                }
                else
                {
                    AllTime_P[(9 - i)] = " ..... ";
                }

                if (temp_score_wkl[i] != null)
                {
                    if (!first_entry_2)
                    {
                        first_entry_2 = true;
                        first_element_2 = i;
                    }

                    Weekly_P[i - first_element_2] = temp_score_wkl[i];
                }
                else
                {
                    Weekly_P[(9 - i)] = " ..... ";
                }
            }

            else if (mode == 2) //Doubles
            {
                if (temp_score_all[i] != null)
                {
                    if (!first_entry)
                    {
                        first_entry = true;
                        first_element = i;
                    }

                    AllTime_D[i - first_element] = temp_score_all[i];
                }
                else
                {
                    AllTime_D[(9 - i)] = " ..... ";
                }
                if (temp_score_wkl[i] != null)
                {
                    if (!first_entry_2)
                    {
                        first_entry_2 = true;
                        first_element_2 = i;
                    }

                    Weekly_D[i - first_element_2] = temp_score_wkl[i];
                }
                else
                {
                    Weekly_D[(9 - i)] = " ..... ";
                }
            }
        }
    }

    /// <summary>
    /// Decides whether a game score goes to the server for the current mode and which board flags
    /// it carries. A board is flagged only when the score is strictly above that board's pass mark.
    /// For example, with a weekly mark of 50, an all-time mark of 200 and a score of 120,
    /// u_Weekly=1 and u_AllTime=0 are sent; a score equal to a mark is not flagged.
    /// </summary>
    public void Set_Game_Score_Global(string username, int highscore)
    {
        // only use if board is connected!
        if (Global_Board_Available)
        {
            // Stays false when neither board is beaten, and then no request is made at all.
            bool set_Enable = false;

            //D, P, N
            int temp_mode = 0, make_AllTime = 0, make_Weekly = 0;
            // Doubles is checked before Pro, and Novice is the fallback, matching the order used
            // in Set_Game_Score.
            if (c_GAME.DOUBLES_Mode)
            {
                temp_mode = 2;
                if (highscore > Global_AllTime_pass_D)
                {
                    make_AllTime = 1;
                    set_Enable = true;
                }
                if (highscore > Global_Weekly_pass_D)
                {
                    make_Weekly = 1;
                    set_Enable = true;
                }
            }
            else if(c_GAME.PROFESSIONAL_Mode)
            {
                temp_mode = 1;
                if (highscore > Global_AllTime_pass_P)
                {
                    make_AllTime = 1;
                    set_Enable = true;
                }
                if (highscore > Global_Weekly_pass_P)
                {
                    make_Weekly = 1;
                    set_Enable = true;
                }
            }
            else
            {
                temp_mode = 0;
                if (highscore > Global_AllTime_pass_N)
                {
                    make_AllTime = 1;
                    set_Enable = true;
                }
                if (highscore > Global_Weekly_pass_N)
                {
                    make_Weekly = 1;
                    set_Enable = true;
                }
            }
            if (set_Enable)
            {
                // PostScores also sends the score, with both flags at 0, to the two other modes'
                // endpoints and reloads their boards from the replies.
                StartCoroutine(PostScores(username, highscore, temp_mode, make_AllTime, make_Weekly));
            }
        }
    }

    /// <summary>
    /// Records a finished game in the current mode's local table. The score goes into the first
    /// free slot, or over slot 0 (the lowest) when all ten are used, and the used part of the table
    /// is then sorted. All ten slots are saved back to PlayerPrefs and the row strings rebuilt.
    /// Rows on screen change only after Setup_Score_Display_Text is called.
    /// </summary>
    public void Set_Game_Score(string username, int highscore)
    {
        Set_Game_Score_Global(username, highscore);

        // The search keeps the first slot whose score is 0. A stored score of 0 therefore still
        // looks free and is reused by the next call.
        int temp_score_slot_num = 0;
        bool first_entry = true;

        for (int i = 0; i < 10; i++)
        {
            if (c_GAME.DOUBLES_Mode)
            {
                if (High_Scores_D[i] == 0 && first_entry)
                {
                    first_entry = false;
                    temp_score_slot_num = i;
                }
            }
            else if (c_GAME.PROFESSIONAL_Mode)
            {
                if (High_Scores_P[i] == 0 && first_entry)
                {
                    first_entry = false;
                    temp_score_slot_num = i;
                }
            }
            else if(High_Scores_N[i] == 0 && first_entry)
            {
                first_entry = false;
                temp_score_slot_num = i;
            }
        }

        // Still true only when no slot is 0, meaning the table is full.
        if (first_entry)
        {
            // set new high score
            temp_score_slot_num = 9;

            if (c_GAME.DOUBLES_Mode)
            {
                High_Scores_D[0] = highscore;
                User_Names_D[0] = username;
            }
            else if (c_GAME.PROFESSIONAL_Mode)
            {
                High_Scores_P[0] = highscore;
                User_Names_P[0] = username;
            }
            else
            {
                High_Scores_N[0] = highscore;
                User_Names_N[0] = username;
            }
        }
        else
        {
            // set within free slot number 
            if (c_GAME.DOUBLES_Mode)
            {
                High_Scores_D[temp_score_slot_num] = highscore;
                User_Names_D[temp_score_slot_num] = username;
            }
            else if (c_GAME.PROFESSIONAL_Mode)
            {
                High_Scores_P[temp_score_slot_num] = highscore;
                User_Names_P[temp_score_slot_num] = username;
            }
            else
            {
                High_Scores_N[temp_score_slot_num] = highscore;
                User_Names_N[temp_score_slot_num] = username;
            }
        }

        // Swapping whenever a[i] < a[j] over every pair in 0..slot leaves the range ascending. For
        // [30, 10, 20]: at i = 1, 10 < 30 gives [10, 30, 20]; at i = 2, 20 < 30 gives [10, 20,
        // 30]. Slots above temp_score_slot_num are zero and are left as they are.
        for (int i = 0; i <= temp_score_slot_num; i++)
        {
            for (int j = 0; j <= temp_score_slot_num; j++)
            {
                if (c_GAME.DOUBLES_Mode) //bubble sort low to high
                {
                    if (High_Scores_D[i] < High_Scores_D[j])
                    {
                        string temp_name = User_Names_D[j]; int temp_numb = High_Scores_D[j];
                        High_Scores_D[j] = High_Scores_D[i]; User_Names_D[j] = User_Names_D[i];
                        High_Scores_D[i] = temp_numb; User_Names_D[i] = temp_name;
                    }
                }
                else if (c_GAME.PROFESSIONAL_Mode)
                {
                    if (High_Scores_P[i] < High_Scores_P[j])
                    {
                        string temp_name = User_Names_P[j]; int temp_numb = High_Scores_P[j];
                        High_Scores_P[j] = High_Scores_P[i]; User_Names_P[j] = User_Names_P[i];
                        High_Scores_P[i] = temp_numb; User_Names_P[i] = temp_name;
                    }
                }
                else if (High_Scores_N[i] < High_Scores_N[j])
                {
                    string temp_name = User_Names_N[j]; int temp_numb = High_Scores_N[j];
                    High_Scores_N[j] = High_Scores_N[i]; User_Names_N[j] = User_Names_N[i];
                    High_Scores_N[i] = temp_numb; User_Names_N[i] = temp_name;
                }
            }
        }

        //setup local highest values
        for (int i = 0; i < 10; i++)
        {
            if (c_GAME.DOUBLES_Mode)
            {
                // Score strings come from enc_script.val_en; populate_Score_list reads them back
                // with val_de.
                PlayerPrefs.SetString("data_" + (30 + i), enc_script.val_en(High_Scores_D[i]));
                PlayerPrefs.SetString("data_" + (40 + i), User_Names_D[i]);
                if(High_Scores_D[i] > 0) 
                {
                    string zero_set = string.Empty + High_Scores_D[i];
                    if (High_Scores_D[i] < 10)
                    {
                        zero_set = "0" + High_Scores_D[i];
                    }

                    // Ends at the last positive slot, which is the best score after the ascending
                    // sort; GetScores posts that entry.
                    High_Index_D = i;
                    Local_D[i] = User_Names_D[i] + " ..... " + zero_set;
                }
                else
                {
                    Local_D[i] = " ..... ";
                }
            }
            else if (c_GAME.PROFESSIONAL_Mode)
            {
                PlayerPrefs.SetString("data_" + (50 + i), enc_script.val_en(High_Scores_P[i]));
                PlayerPrefs.SetString("data_" + (60 + i), User_Names_P[i]);
                if (High_Scores_P[i] > 0)
                {
                    string zero_set = string.Empty + High_Scores_P[i];
                    if (High_Scores_P[i] < 10)
                    {
                        zero_set = "0" + High_Scores_P[i];
                    }

                    High_Index_P = i;
                    Local_P[i] = User_Names_P[i] + " ..... " + zero_set;
                }
                else
                {
                    Local_P[i] = " ..... ";
                }
            }
            else
            {
                PlayerPrefs.SetString("data_" + (10+i), enc_script.val_en(High_Scores_N[i]));
                PlayerPrefs.SetString("data_" + (20+i), User_Names_N[i]);
                if (High_Scores_N[i] > 0)
                {
                    string zero_set = string.Empty + High_Scores_N[i];
                    if (High_Scores_N[i] < 10)
                    {
                        zero_set = "0" + High_Scores_N[i];
                    }

                    High_Index_N = i;
                    Local_N[i] = User_Names_N[i] + " ..... " + zero_set;
                }
                else
                {
                    Local_N[i] = " ..... ";
                }
            }
        }

        // Slot 0 is the new lowest kept score for each mode.
        Pass_Mark_N = High_Scores_N[0];
        Pass_Mark_P = High_Scores_P[0];
        Pass_Mark_D = High_Scores_D[0];
    }

    /// <summary>
    /// anm 0 slides the local board from wherever it is to the middle. 1 brings weekly in from the
    /// right while local leaves to the left. 2 brings all-time in while weekly leaves. 3 brings
    /// local in while all-time leaves. In cases 1 to 3 the third board is parked at the left first.
    /// </summary>
    public void Show_Score_List(int anm)
    {
        StopCoroutine("animation_sequence");
        _anim_sel = anm;
        // Started by name so that both this method and Reset_Score_List can stop it with
        // StopCoroutine("animation_sequence").
        StartCoroutine("animation_sequence");
    }

    IEnumerator animation_sequence()
    {
        // Per-row progress from 0 to 1. Each frame adds Time.deltaTime / 0.5, so a row takes about
        // half a second of frames.
        float[] t_f = new float[total_moving];

        //attach animation start and end points
        Vector3[] strt_pos_F = new Vector3[total_moving], strt_pos_S = new Vector3[total_moving];
        Vector3[] end_pos_F = new Vector3[total_moving], end_pos_S = new Vector3[total_moving];

        // Rows run in index order; the while loop below ends when the last row reaches progress 1.
        int first_i = 0;
        int last_i = total_moving - 1;
        int inc_i = 1;

        // Row i may start only once row i - 1 has passed 0.015 progress. That check comes after
        // row i - 1 has moved in the same frame, so at 60 fps (about 0.033 per step) consecutive
        // rows can start in the same frame.
        float t_del = 0.015f; //time delay
        float t_anim = 0.5f; //time total for animation

        // Record start and end points for animation movements
        for (int i = 0; i < total_moving; i++)
        {
            // Mode 0 starts from the local rows' current spots, so calling it on a board already
            // in the middle leaves it there.
            if (_anim_sel == 0)
            {
                strt_pos_F[i] = moving_Element_L[i].localPosition;
                end_pos_F[i] = mov_pos_middle[i];
            }
            else if (_anim_sel == 1)
            {
                //position setting
                moving_Element_W[i].localPosition = move_pos_right[i];
                moving_Element_A[i].localPosition = move_pos_left[i];
                
                // S marks the outgoing board, which moves from its current spot to the left; F
                // marks the incoming board, which moves to the middle.
                strt_pos_S[i] = moving_Element_L[i].localPosition;
                strt_pos_F[i] = moving_Element_W[i].localPosition;
                
                end_pos_F[i] = mov_pos_middle[i];
                end_pos_S[i] = move_pos_left[i];
            }
            else if (_anim_sel == 2)
            {
                //position setting
                moving_Element_A[i].localPosition = move_pos_right[i];
                moving_Element_L[i].localPosition = move_pos_left[i];
                
                strt_pos_S[i] = moving_Element_W[i].localPosition;
                strt_pos_F[i] = moving_Element_A[i].localPosition;
                
                end_pos_F[i] = mov_pos_middle[i];
                end_pos_S[i] = move_pos_left[i];
            }
            else if(_anim_sel == 3)
            {
                //position setting                
                moving_Element_L[i].localPosition = move_pos_right[i];
                moving_Element_W[i].localPosition = move_pos_left[i];
                
                strt_pos_S[i] = moving_Element_A[i].localPosition;
                strt_pos_F[i] = moving_Element_L[i].localPosition;
                
                end_pos_F[i] = mov_pos_middle[i];
                end_pos_S[i] = move_pos_left[i];
            }
        }

        //loop to animate elements
        while (t_f[last_i] < 1) //animate all elements to end point
        {
            // A row whose predecessor has not yet passed the delay is skipped this frame and tried
            // again on the next one.
            for (int i = first_i; i <= last_i; i += inc_i)
            {
                if (t_f[i] < 1)
                {
                    if ((i == first_i) || (i != first_i && t_f[i - inc_i] > t_del))
                    {
                        t_f[i] += Time.deltaTime / t_anim;

                        // The incoming board uses a sine ease-out, sin(t·π/2), which moves fast at
                        // first and settles into place. At t = 0.5 it is about 0.71 of the way.
                        float easing = Mathf.Sin(t_f[i] * Mathf.PI * 0.5f);
                        // The outgoing board uses smoothstep, t²(3 − 2t), which is slow at both
                        // ends and exactly 0.5 at t = 0.5.
                        float easing2 = t_f[i] * t_f[i] * (3f - 2f * t_f[i]);

                        if (_anim_sel == 0)
                        {
                            moving_Element_L[i].localPosition = Vector3.Lerp(strt_pos_F[i], end_pos_F[i], easing);
                        }
                        else if (_anim_sel == 1)
                        {
                            moving_Element_L[i].localPosition = Vector3.Lerp(strt_pos_S[i], end_pos_S[i], easing2);
                            moving_Element_W[i].localPosition = Vector3.Lerp(strt_pos_F[i], end_pos_F[i], easing);
                        }
                        else if (_anim_sel == 2)
                        {
                            moving_Element_W[i].localPosition = Vector3.Lerp(strt_pos_S[i], end_pos_S[i], easing2);
                            moving_Element_A[i].localPosition = Vector3.Lerp(strt_pos_F[i], end_pos_F[i], easing);
                        }
                        else if (_anim_sel == 3)
                        {
                            moving_Element_A[i].localPosition = Vector3.Lerp(strt_pos_S[i], end_pos_S[i], easing2);
                            moving_Element_L[i].localPosition = Vector3.Lerp(strt_pos_F[i], end_pos_F[i], easing);
                        }
                    }
                }

            }
            // Waits one frame between steps so that the Time.deltaTime increments add up to real
            // time.
            yield return null;
        }
    }
}
