/*
 * Moves and animates one falling ball. The ball bounces off a paddle, walls and, in professional
 * mode, two blockers, and is scored through the manager found in Awake. Drop_Bomb places the ball
 * and starts Anim_ON_Ball, which resets the motion fields, grows the ball in and then sets
 * enable_ball_behaviour; only after that does each ball_movement call move it. Reset_Ball shrinks
 * an in-play ball through Anim_Off_Ball, which then either drops it again for a replay or calls
 * Reset_Ball(false) to park it at the origin. In doubles mode two instances read each other's
 * fields through c_GAME._TheBall_class, so ball 0 also places ball 1 and supplies its lift.
 */
using UnityEngine;
using System.Collections;

public class Ball_Phys : MonoBehaviour {
	
	/// <summary>
	/// Looked up by object name in Awake; supplies Time_Delta, scoring, the other balls, the
	/// blockers and the shape index shared with the ss ball.
	/// </summary>
	private Manager_Game c_GAME;
	public ManagerAudio c_AUDIO;
	
	public Rigidbody this_phys;
    public Transform this_trans;

    public Transform anim_Ball;
    public Transform anim_Ring;
	
	public Transform paddle_trans;
	
	public bool is_PROFESSIONAL_Mode;
    public bool is_DOUBLES_Mode;
    /// <summary>
    /// Compared only with 0 and 1. Ball 0 places both balls and draws the lift; ball 1 waits longer
    /// to appear and copies that lift.
    /// </summary>
    public int DOUBLES_BALL_ID;
	
	/// <summary>
	/// Public so that the other ball in doubles mode can copy it. The speed is negative, which
	/// means upward motion.
	/// </summary>
	public float lift_speed;
	public float lift_time;

    /// <summary>
    /// Set only by Set_Ball_Type; when false, the per-index effect arrays are not touched by the
    /// reset and animation code.
    /// </summary>
    private bool Unique_Ball_Active;
	
	public Transform ball_NORMAL;
    public Transform ball_SPECIAL;

    /// <summary>
    /// Loop bound for all of the parallel unique_ arrays below, so each of them needs at least this
    /// many entries.
    /// </summary>
    public int unique_ball_total;
    public Transform[] unique_ball;
    public bool[] unique_hasparticle;
    public ParticleSystem[] unique_ParticleSystem;
    public bool[] unique_HasTrail;
    public TrailRenderer[] unique_TrailRenderer;
    public bool[] unique_HasDynaTrail;
    public TrailRenderer[] unique_ShadowTrailRenderer;
    public bool[] unique_HasRIng;
    public Transform[] unique_Ring;
	public Transform normal_Ring;

    private bool Hecti_Show_shadow;
    public Transform HecticubeShadow;
    public Transform Hecti_ShadowRotate;
    public Transform[] Hecti_edges;
    public Transform[] Hecti_ShowEdge;
    public Transform[] Hecti_ShadowFlip;

    private bool SS_Ball_Show;
    private int ss_Ball_INDEX;
    private int ss_Count_To_Same_Shape;
    public Material ss_Ball;
    public Texture[] ss_ball_texture;
    /// <summary>
    /// Scale applied to ball_SPECIAL for each ss shape index 0 to 2; index 2 is 1.2 times larger in
    /// x and y.
    /// </summary>
    private Vector3[] ss_pend_scale = new Vector3[3];

    private int unique_Ball_Index;
    /// <summary>
    /// Set for ball types 2, 3 and 5, which spin only about z so that their flat shapes and the
    /// shadow stay aligned to the view.
    /// </summary>
    private bool ball_z_only_rotation;
	/// <summary>
	/// The Dynamic values are spin rates that start high after each hit and ease toward the
	/// matching ball_Rotate_ targets.
	/// </summary>
	private float ball_Rotate_Dynamic_X;
	private float ball_Rotate_Dynamic_Y;
	private float ball_Rotate_Dynamic_Z;
    private float ball_Rotate_X;
    private float ball_Rotate_Y;
    private float ball_Rotate_Z;
	
	/// <summary>
	/// A positive drop_speed moves the ball down and a negative one moves it up. drop_time is the
	/// easing rate toward drop_max.
	/// </summary>
	private float drop_speed;
	private float drop_time;
	private float drop_max;
	private float sway_speed;
	private bool sway;
	private float sway_dynamic_speed;
	/// <summary>
	/// Both the direction and a multiplier for horizontal drift and spin: a paddle hit can set it
	/// to values such as 0.76 or -0.94.
	/// </summary>
	private float sway_dir = 1f;
	
	private bool call_Score;
	private bool wall_hit;
	/// <summary>
	/// Stays true from a paddle contact until the fall speed is back to 5, so the ball cannot be
	/// hit again on its way up.
	/// </summary>
	private bool hit_paddle;
    /// <summary>
    /// Set by a contact almost straight below the paddle; it blocks further paddle hits and scoring
    /// until Anim_ON_Ball clears it.
    /// </summary>
    private bool bad_hit_paddle;
	
	private float lim_Y = 1.6f;
	/// <summary>
	/// The wall line: the ball counts as touching a side when its absolute x reaches this value
	/// (2.45 once Anim_ON_Ball has set it).
	/// </summary>
	private float lim_X;
	private bool lim_Pass;
	
	private bool ball_in_play;
	
	private bool _REPLAY;
	private bool enable_ball_behaviour;

	public float CURRENT_Y;
    public float CURRENT_X;

    /// <summary>
    /// Tracks, for each of the two blockers, whether the ball is still inside its radius, so one
    /// pass through a blocker counts once.
    /// </summary>
    private bool[] blocker_been_hit = new bool[2];
	
	void Awake() {
        ss_pend_scale[0] = new Vector3(1f, 1f, 1f);
        ss_pend_scale[1] = new Vector3(1f, 1f, 1f);
        ss_pend_scale[2] = new Vector3(1.2f, 1.2f, 1f);
		// Awake runs before Start, so this_trans is cached before Reset_Ball uses it.
		c_GAME = GameObject.Find("Manager").GetComponent<Manager_Game>();
        this_trans = this.transform;
	}
	
	void Start() {
		Reset_Ball(false);
	}

    /// <summary>
    /// opt == 999 selects the normal ball; any other value indexes the unique_ arrays and must be
    /// below unique_ball_total.
    /// </summary>
    public void Set_Ball_Type(int opt)
    {
        // Hides every unique skin and stops its effects first, so only the skin chosen below is
        // visible afterwards.
        for (int i = 0; i < unique_ball_total; i++)
        {
            unique_ball[i].localScale = new Vector3(0f, 0f, 0f);
            if (unique_hasparticle[i])
            {
                unique_ParticleSystem[i].Stop();
            }
            if (unique_HasTrail[i])
            {
                unique_TrailRenderer[i].enabled = false;
            }
            if (unique_HasDynaTrail[i])
            {
                unique_ShadowTrailRenderer[i].enabled = false;
            }
            if (unique_HasRIng[i])
            {
                unique_Ring[i].localScale = new Vector3(0f, 0f, 0f);
            }
        }
        ball_z_only_rotation = false;
        HecticubeShadow.localScale = Vector3.zero;
        SS_Ball_Show = false;
        Hecti_Show_shadow = false;
        if (opt == 999)
        {
            Unique_Ball_Active = false;
            ball_NORMAL.localScale = new Vector3(1f, 1f, 1f);
            ball_SPECIAL.localScale = new Vector3(0f, 0f, 0f);
        }
        else
        {
            Unique_Ball_Active = true;
            ball_NORMAL.localScale = new Vector3(0f, 0f, 0f);
            ball_SPECIAL.localScale = new Vector3(1f, 1f, 1f);
            unique_ball[opt].localScale = new Vector3(1f, 1f, 1f);
            unique_Ball_Index = opt;
            if (opt == 2 || opt == 3 || opt == 5)
            {
                ball_z_only_rotation = true;
                if (opt == 2 )
                {
                    HecticubeShadow.localScale = new Vector3(1f, 1f, 1f);
                    Hecti_Show_shadow = true;
                }
                if (opt == 5)
                {
                    // Picks a shape from 0 to 2 that differs from the manager's current one by
                    // redrawing; with ss_INDEX 1, the result is 0 or 2.
                    int ss_ = UnityEngine.Random.Range(0, 3);
                    while (ss_ == c_GAME.ss_INDEX)
                    {
                        ss_ = UnityEngine.Random.Range(0, 3);
                    }
                    ss_Ball_INDEX = ss_;
                    SS_Ball_Show = true;
                    ss_Ball.mainTexture = ss_ball_texture[ss_Ball_INDEX];
                    ball_SPECIAL.localScale = ss_pend_scale[ss_Ball_INDEX];
                }
            }
        }
    }
	
	public void Reset_Ball(bool replay_) {
		// Both coroutines are started by string name, so stopping them by name here cancels any
		// grow-in or shrink-out still running.
		StopCoroutine("Anim_ON_Ball");
		StopCoroutine("Anim_Off_Ball");
		// Read only when Anim_Off_Ball finishes, so a replay request takes effect only if the ball
		// was in play.
		_REPLAY = replay_;
		enable_ball_behaviour = false;
        CURRENT_Y = 0f;
        CURRENT_X = 0f;
		if(ball_in_play) {
			ball_in_play = false;
			StartCoroutine("Anim_Off_Ball");
            // A ball that fell to y -10 or below is moved up out of view while it shrinks, and its
            // trails and effects are switched off.
            if (this_trans.position.y <= -10f)
            {
                this_trans.position = new Vector3(0f, 10f, 0f);
                if (Unique_Ball_Active)
                {
                    if (unique_hasparticle[unique_Ball_Index])
                    {
                        unique_ParticleSystem[unique_Ball_Index].Stop();
                    }
                    if (unique_HasTrail[unique_Ball_Index])
                    {
                        unique_TrailRenderer[unique_Ball_Index].enabled = false;
                    }
                    if (unique_HasDynaTrail[unique_Ball_Index])
                    {
                        unique_ShadowTrailRenderer[unique_Ball_Index].enabled = false;
                    }
                    if (unique_HasRIng[unique_Ball_Index])
                    {
                        unique_Ring[unique_Ball_Index].localScale = new Vector3(0f, 0f, 0f);
                    }
                }
            }
		}
        else
        {
            if (Unique_Ball_Active)
            {
                if (unique_hasparticle[unique_Ball_Index])
                {
                    unique_ParticleSystem[unique_Ball_Index].Stop();
                }
                if (unique_HasTrail[unique_Ball_Index])
                {
                    unique_TrailRenderer[unique_Ball_Index].enabled = false;
                }
                if (unique_HasDynaTrail[unique_Ball_Index])
                {
                    unique_ShadowTrailRenderer[unique_Ball_Index].enabled = false;
                }
                if (unique_HasRIng[unique_Ball_Index])
                {
                    unique_Ring[unique_Ball_Index].localScale = new Vector3(0f, 0f, 0f);
                }
            }
            // Not in play: the ball is hidden at once with no animation, and the ring is left at
            // its large starting size.
            anim_Ball.localScale = new Vector3(0f, 0f, 0f);
			anim_Ring.localScale = new Vector3(3f,3f,1f);
            this_trans.position = Vector3.zero;
        }
	}
	
	public void Drop_Bomb(Vector3 s_pos) {
        // The shadow edges are measured in world space with anim_Ball at full size and all
        // rotations at zero. anim_Ball is then shrunk to zero so that Anim_ON_Ball can grow it in.
        anim_Ball.localScale = new Vector3(1f, 1f, 1f);
        ball_SPECIAL.localEulerAngles = new Vector3(0f, 0f, 0f);
        normal_Ring.localScale = new Vector3(1f,1f,1f);
        ss_Count_To_Same_Shape = 0;
        blocker_been_hit = new bool[2];
        Hecti_ShadowRotate.localEulerAngles = Vector3.zero;
        HecticubeShadow.localEulerAngles = Vector3.zero;
        Hecticube_Dynamic_Shadows();
        anim_Ball.localScale = new Vector3(0f, 0f, 0f);
		anim_Ring.localScale = new Vector3(3f, 3f, 1f);
		enable_ball_behaviour = false;
		ball_Rotate_X = 0f;
		ball_Rotate_Y = 0f;
		ball_Rotate_Z = 0f;
		ball_Rotate_Dynamic_X = 0f;
		ball_Rotate_Dynamic_Y = 0f;
        ball_Rotate_Dynamic_Z = 0f;
        if (Unique_Ball_Active)
        {
            if (unique_hasparticle[unique_Ball_Index])
            {
                unique_ParticleSystem[unique_Ball_Index].Stop();
            }
            if (unique_HasTrail[unique_Ball_Index])
            {
                unique_TrailRenderer[unique_Ball_Index].enabled = false;
            }
            if (unique_HasDynaTrail[unique_Ball_Index])
            {
                unique_ShadowTrailRenderer[unique_Ball_Index].enabled = false;
            }
            // A skin with its own ring shows that ring and hides normal_Ring.
            if (unique_HasRIng[unique_Ball_Index])
            {
                unique_Ring[unique_Ball_Index].localScale = new Vector3(1f, 1f, 1f);
                normal_Ring.localScale = new Vector3(0f, 0f, 0f);
            }
        }
        // In doubles mode s_pos is ignored. Only ball 0 sets positions, for itself and for the
        // ball with ID 1, at mirrored x of ±1.25. Random.Range(0, 100) > 50 holds for 49 of 100
        // values, and in those cases ball 0 takes the left side.
        if (is_DOUBLES_Mode)
        {
            if (DOUBLES_BALL_ID == 0)
            {
                if (UnityEngine.Random.Range(0, 100) > 50)
                {
                    this_trans.position = new Vector3(-1.25f, 2f, 0f);
                    // The partner can sit in either slot of _TheBall_class, so both slots are
                    // checked for ID 1.
                    if (c_GAME._TheBall_class[0].DOUBLES_BALL_ID == 1)
                    {
                        c_GAME._TheBall_class[0].this_trans.position = new Vector3(1.25f, 2f, 0f);
                    }
                    else if (c_GAME._TheBall_class[1].DOUBLES_BALL_ID == 1)
                    {
                        c_GAME._TheBall_class[1].this_trans.position = new Vector3(1.25f, 2f, 0f);
                    }
                }
                else
                {
                    this_trans.position = new Vector3(1.25f, 2f, 0f);
                    if (c_GAME._TheBall_class[0].DOUBLES_BALL_ID == 1)
                    {
                        c_GAME._TheBall_class[0].this_trans.position = new Vector3(-1.25f, 2f, 0f);
                    }
                    else if (c_GAME._TheBall_class[1].DOUBLES_BALL_ID == 1)
                    {
                        c_GAME._TheBall_class[1].this_trans.position = new Vector3(-1.25f, 2f, 0f);
                    }
                }
            }
        }
        else
        {
            this_trans.position = s_pos;
        }
        CURRENT_Y = this_trans.position.y;
        CURRENT_X = this_trans.position.x;
        // Set before the grow-in starts, so a Reset_Ball during the grow-in takes the animated
        // shrink-out path.
        ball_in_play = true;
		StopCoroutine("Anim_ON_Ball");
		StartCoroutine("Anim_ON_Ball");
	}
	
	IEnumerator Anim_Off_Ball() {
		Vector3 cur_ball = anim_Ball.localScale;
		Vector3 cur_ring = anim_Ring.localScale;
		float anim_on = 0f;
		float ease;
		float ease2;
		while(anim_on < 1f) {
			// Advances by Time_Delta over 0.65 s; at a delta of 0.02 each step adds about 0.031,
			// so about 33 steps. Vector3.Lerp clamps its t, so an overshoot past 1 on the last
			// step is harmless.
			anim_on += c_GAME.Time_Delta * (1f / 0.65f);
			ease = Mathf.Sin((Mathf.PI * 0.5f) * anim_on);
			ease2 = anim_on * anim_on * (3f - (2f * anim_on));
			anim_Ball.localScale = Vector3.Lerp(cur_ball, new Vector3(0f, 0f, 0f), ease);
			anim_Ring.localScale = Vector3.Lerp(cur_ring, new Vector3(3f, 3f, 1f), ease2);
			yield return null;
		}
		// A replay drops the ball again: at x 0 in professional mode, otherwise at a random x from
		// -2 to 2. Without a replay, Reset_Ball(false) now takes its not-in-play branch and parks
		// the ball at the origin.
		if(_REPLAY) {
            if (is_PROFESSIONAL_Mode)
            {
                Drop_Bomb(new Vector3(0f, 2f, 0f));
            }
            else
            {
                Drop_Bomb(new Vector3(UnityEngine.Random.Range(-2f, 2f), 2f, 0f));
            }
            _REPLAY = false;
            if (Unique_Ball_Active)
            {
                if (unique_hasparticle[unique_Ball_Index])
                {
                    unique_ParticleSystem[unique_Ball_Index].Stop();
                }
                if (unique_HasTrail[unique_Ball_Index])
                {
                    unique_TrailRenderer[unique_Ball_Index].enabled = false;
                }
                if (unique_HasDynaTrail[unique_Ball_Index])
                {
                    unique_ShadowTrailRenderer[unique_Ball_Index].enabled = false;
                }
            }
        }
		else {
			Reset_Ball(false);
		}
	}
	
	IEnumerator Anim_ON_Ball() {
        // WaitForSeconds runs on Unity's scaled time, not on c_GAME.Time_Delta. Ball 1 in doubles
        // waits a further 0.35 s, so the two balls appear one after the other.
        yield return new WaitForSeconds(0.12f);
        if (DOUBLES_BALL_ID == 1)
        {
            yield return new WaitForSeconds(0.35f);
        }

        lift_speed = UnityEngine.Random.Range(-16.25f, -19.25f);
        lift_time = UnityEngine.Random.Range(1.5f, 2f);
		// The ball starts at rest and eases toward a fall speed of 10.
		drop_speed = 0f;
		drop_time = 2.5f;
        drop_max = 10f;
        sway_dir = 1f;
        // In doubles mode the two balls start drifting in opposite directions.
        if (is_DOUBLES_Mode && DOUBLES_BALL_ID == 0)
        {
            sway_dir = -1f;
        }
		sway_speed = 0f;
		sway = false;
        hit_paddle = false;
        bad_hit_paddle = false;
		sway_dynamic_speed = 0f;
		call_Score = false;
		wall_hit = false;
		lim_Y = 2f;
		lim_X = 2.45f;
		lim_Pass = false;
		
		float anim_on = 0f;
		float ease;
		float ease2;
		while(anim_on < 1f) {
			anim_on += c_GAME.Time_Delta * (1f / 0.65f);
			ease = Mathf.Sin((Mathf.PI * 0.5f) * anim_on);
			ease2 = anim_on * anim_on * (3f - (2f * anim_on));
			anim_Ball.localScale = Vector3.Lerp(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), ease2);
			anim_Ring.localScale = Vector3.Lerp(new Vector3(3f, 3f, 1f), new Vector3(0f, 0f, 0f), ease);
			yield return null;
		}
        // Trails and particles come on only after the grow-in has finished.
        if (Unique_Ball_Active)
        {
            if (unique_hasparticle[unique_Ball_Index])
            {
                unique_ParticleSystem[unique_Ball_Index].Play();
            }
            if (unique_HasTrail[unique_Ball_Index])
            {
                unique_TrailRenderer[unique_Ball_Index].enabled = true;
            }
            if (unique_HasDynaTrail[unique_Ball_Index])
            {
                unique_ShadowTrailRenderer[unique_Ball_Index].enabled = true;
            }
        }
        // From here on ball_movement acts on this ball.
        enable_ball_behaviour = true;
		if(is_PROFESSIONAL_Mode) {
			c_GAME.PRO_RESET_ACTIVATED = false;
		}
	}

    /// <summary>
    /// Shows a shadow piece only for cube edges that are upper-left or lower-right of the ball
    /// centre. For example, an offset of dx -0.3, dy 0.2 puts the piece at (-0.3, 0.2, 1) with flip
    /// 1. An offset of dx 0.3, dy 0.2 collapses the piece to its parent's origin.
    /// </summary>
    private void Hecticube_Dynamic_Shadows()
    {
        for (int i = 0; i < 4; i++)
        {
            float _DIF_X_ = (Hecti_edges[i].position.x - ball_SPECIAL.position.x);
            float _DIF_Y_ = (Hecti_edges[i].position.y - ball_SPECIAL.position.y);
            if (((_DIF_X_ <= -0.01f) && (_DIF_Y_ < 0f)) ||
                ((_DIF_X_ > 0.01f) && (_DIF_Y_ > 0f)))
            {
                Hecti_ShowEdge[i].localPosition = Vector3.zero;
            }
            else
            {
                Hecti_ShowEdge[i].localPosition = new Vector3(_DIF_X_, _DIF_Y_, 1f);
                // Upper-left pieces keep a normal scale and lower-right ones are mirrored in x.
                // Other offsets that are not hidden, such as dx 0.005 with dy 0.2, keep their
                // previous flip.
                if ((_DIF_X_ < 0f) && (_DIF_Y_ >= 0f))
                {
                    Hecti_ShadowFlip[i].localScale = new Vector3(1f, 1f, 1f);
                }
                else if ((_DIF_X_ >= 0f) && (_DIF_Y_ < 0f))
                {
                    Hecti_ShadowFlip[i].localScale = new Vector3(-1f, 1f, 1f);
                }
            }
        }
        // The ring of the skin follows the ball's rotation.
        if (unique_HasRIng[unique_Ball_Index])
        {
            unique_Ring[unique_Ball_Index].localEulerAngles = ball_SPECIAL.localEulerAngles;
        }
    }
	
	public void ball_movement() {
		if(enable_ball_behaviour) {
			//DROP OBJECT
			drop_speed = Mathf.Lerp(drop_speed, drop_max, c_GAME.Time_Delta * drop_time);
			// A speed of 5 or more means the ball is falling again, so a paddle hit is possible
			// and can score again. The ceiling then rises toward 18 (professional) or 20, so falls
			// get faster over a round.
			if(drop_speed >= 5f) {
				if(hit_paddle) {
					call_Score = false;
					hit_paddle = false;
				}
                if (is_PROFESSIONAL_Mode)
                {
                    drop_time = Mathf.Lerp(drop_time, 4f, c_GAME.Time_Delta * 5f);
                    drop_max = Mathf.Lerp(drop_max, 18f, c_GAME.Time_Delta * 5f);
                }
                else
                {
                    drop_time = Mathf.Lerp(drop_time, 5f, c_GAME.Time_Delta * 5f);
                    drop_max = Mathf.Lerp(drop_max, 20f, c_GAME.Time_Delta * 5f);
                }
			}
			//SWAY BALL
			sway_dynamic_speed = Mathf.Lerp(sway_dynamic_speed, sway_speed, c_GAME.Time_Delta * 2f);
			// Translate works in the ball's local space. A negative drop_speed after a bounce
			// therefore moves the ball up until the easing turns the speed positive.
			this_trans.Translate(Vector3.up * -1f * c_GAME.Time_Delta * drop_speed);
			this_trans.Translate(Vector3.right * sway_dir * c_GAME.Time_Delta * sway_dynamic_speed);
			
			Vector3 _BALL_POS = this_trans.position;
			Vector3 _PADDLE_POS = paddle_trans.position;
			// The z value is copied over so that the distance counts only the x and y of the two
			// positions.
			_PADDLE_POS.z = _BALL_POS.z;
			float _PADDLE_DISTANCE = Vector3.Distance(_BALL_POS, _PADDLE_POS);
               
            CURRENT_Y = _BALL_POS.y;
            CURRENT_X = _BALL_POS.x;

			
			//HIT PADDLE
			if(!hit_paddle && !bad_hit_paddle && _PADDLE_DISTANCE <= 0.45f) {
				//Feel Change //
				ball_Rotate_X = UnityEngine.Random.Range(0f, 1f);
                ball_Rotate_Y = UnityEngine.Random.Range(0f, 1f);
				ball_Rotate_Z = UnityEngine.Random.Range(-1f, 2f);

                if (unique_Ball_Index == 6)
                {
                    ball_Rotate_Dynamic_X = UnityEngine.Random.Range(1f, 2f);
                    ball_Rotate_Dynamic_Y = UnityEngine.Random.Range(1f, 2f);
                    ball_Rotate_Dynamic_Z = UnityEngine.Random.Range(1.5f, 3f);
                }
                else
                {
                    ball_Rotate_Dynamic_X = UnityEngine.Random.Range(2f, 3f);
                    ball_Rotate_Dynamic_Y = UnityEngine.Random.Range(2f, 3f);
                    ball_Rotate_Dynamic_Z = UnityEngine.Random.Range(2f, 4f);
                }

                // END FEEL CHANGE //

                float _TEMP_DROP = drop_speed;
                float _TEMP_DROP_T = drop_time;
                float _TEMP_DROP_M = drop_max;
                drop_max = 15f;
                // In doubles mode ball 0 draws its lift and stores it in lift_speed and lift_time.
                // Ball 1 copies the last values ball 0 stored (Anim_ON_Ball draws the first ones of
                // each round), so both balls rise alike.
                if (is_DOUBLES_Mode)
                {
                    // In doubles mode a hit only reverses the drift and slows it to 0.13, with no
                    // steering by angle.
                    sway_dir *= -1f;
                    sway_speed = 0.13f;
                    if(DOUBLES_BALL_ID == 1) {
                        if(c_GAME._TheBall_class[0].DOUBLES_BALL_ID == 0) {
                            drop_speed = c_GAME._TheBall_class[0].lift_speed;
                            drop_time = c_GAME._TheBall_class[0].lift_time;
                        }
                        else if(c_GAME._TheBall_class[1].DOUBLES_BALL_ID == 0) {
                            drop_speed = c_GAME._TheBall_class[1].lift_speed;
                            drop_time = c_GAME._TheBall_class[1].lift_time;
                        }
                    }
                    else {
                        drop_speed = UnityEngine.Random.Range(-16.25f, -19.25f);
                        drop_time = UnityEngine.Random.Range(1.5f, 2f);
                        lift_speed = drop_speed;
                        lift_time = drop_time;
                    }
                }
                else {
                    // The bounce is a strong negative speed, that is, an upward launch that the
                    // drop easing then slows and reverses.
                    if (is_PROFESSIONAL_Mode)
                    {
                        drop_speed = UnityEngine.Random.Range(-21.25f, -21.15f);
                        drop_time = UnityEngine.Random.Range(1.8f, 1.7f);
                    }
                    else
                    {
                        drop_speed = UnityEngine.Random.Range(-23.25f, -24f);
                        drop_time = UnityEngine.Random.Range(2.6f, 2.4f);
                    }
				    sway_speed = 4.5f;
				
                    //ANGLE
                    float _ANGLE = Mathf.Atan2(_BALL_POS.y - _PADDLE_POS.y, _BALL_POS.x - _PADDLE_POS.x) * 180 / Mathf.PI;
                    float _A_ANGLE = Mathf.Abs(_ANGLE);
                    // Ball to the right of the paddle centre: the drift goes right and is
                    // strongest for flat angles. At 30°, ease = 1 + 150/90 × 0.08 = 1.133 and
                    // sway_dir = 1.133 × 60/90 = 0.756. A ball below the centre is treated as if
                    // it were at 20°.
                    if ((_A_ANGLE >= 0) && (_A_ANGLE < 90))
                    {
                        if (_ANGLE < 0)
                        {
                            _A_ANGLE = 20f;
                        }
                        float _EASE = 1 + ((180 - _A_ANGLE) / 90) * 0.08f;
                        sway_dir = _EASE * ((90f - _A_ANGLE) / 90f);
                    }
                    else if ((_A_ANGLE > 90) && (_A_ANGLE <= 180))
                    {
                        if (_ANGLE < 0)
                        {
                            _A_ANGLE = 160f;
                        }
                        float _EASE = 1 + ((_A_ANGLE) / 90) * 0.08f;
                        sway_dir = (_A_ANGLE / 180) * _EASE * -1;
                    }

                    // Contact from almost straight below the paddle does not count as a bounce:
                    // the fall goes on and the hit will not score.
                    if ((_ANGLE < -89) && (_ANGLE > -91))
                    {
                        bad_hit_paddle = true;
                        drop_speed = _TEMP_DROP;
                        drop_time = _TEMP_DROP_T;
                        drop_max = _TEMP_DROP_M;
                    }
                }

                // Every paddle contact changes the ss shape. After a random 4 to 6 differing
                // shapes, the ball takes the manager's shape and the counter resets; otherwise the
                // loop redraws until the shape differs from ss_INDEX.
                if (SS_Ball_Show) {
                    if (ss_Count_To_Same_Shape >= UnityEngine.Random.Range(4, 7)) {
                        ss_Ball_INDEX = c_GAME.ss_INDEX;
                        ss_Count_To_Same_Shape = 0;
                    }
                    else {
                        int ss_ = UnityEngine.Random.Range(0, 3);
                        if (ss_Ball_INDEX == c_GAME.ss_INDEX) {
                            ss_ = c_GAME.ss_Switch_Shape();
                        }
                        while (ss_ == c_GAME.ss_INDEX) {
                            ss_ = UnityEngine.Random.Range(0, 3);
                        }
                        ss_Ball_INDEX = ss_;
                        ss_Count_To_Same_Shape++;
                    }
                    ball_SPECIAL.localScale = ss_pend_scale[ss_Ball_INDEX];
                    ss_Ball.mainTexture = ss_ball_texture[ss_Ball_INDEX];
                }

                if (is_PROFESSIONAL_Mode && !bad_hit_paddle)
                {
                    c_GAME.c_AUDIO.playGameSFX(0);
                }

				// Set on bad hits too; it is bad_hit_paddle that then keeps the score check from
				// firing.
				hit_paddle = true;
			}
			
			//REACH XEDGE
			if(!lim_Pass) {
				if(_BALL_POS.x >= lim_X || _BALL_POS.x <= (lim_X * -1)) {
					ball_Rotate_X = UnityEngine.Random.Range(0f, 1f);
                    ball_Rotate_Y = UnityEngine.Random.Range(0f, 1f);
					ball_Rotate_Z = UnityEngine.Random.Range(-1f, 2f);
                    if (unique_Ball_Index == 6)
                    {
                        ball_Rotate_Dynamic_X = UnityEngine.Random.Range(1f, 2f);
                        ball_Rotate_Dynamic_Y = UnityEngine.Random.Range(1f, 2f);
                        ball_Rotate_Dynamic_Z = UnityEngine.Random.Range(1.5f, 3f);
                    }
                    else
                    {
                        ball_Rotate_Dynamic_X = UnityEngine.Random.Range(2f, 3f);
                        ball_Rotate_Dynamic_Y = UnityEngine.Random.Range(2f, 3f);
                        ball_Rotate_Dynamic_Z = UnityEngine.Random.Range(2f, 4f);
                    }
					lim_Pass = true;
					// The drift always points back toward the centre.
					if(_BALL_POS.x < 0) {
						sway_dir = 1f;
					}
					else {
						sway_dir = -1f;
					}
					// The drift speeds up on each wall hit: from 4.5 it goes to 5.625 (×1.25),
					// then to 6.19 (×1.1).
					if(sway_speed <= 4.5f) {
                        sway_speed *= 1.25f;
					}
					else {
						sway_speed *= 1.1f;
					}
					wall_hit = true;
				}
			} 
			else {
				lim_Pass = false;
			}
			
			//HIT BLOCK
            if (is_PROFESSIONAL_Mode)
            {
                // The blocker radius is 0.675, measured in x and y only, like the paddle check.
                for (int i = 0; i < 2; i++)
                {
                    Vector3 _BLOCK_POS = c_GAME._Blocker_Class[i].blocker_pos;
                    _BLOCK_POS.z = _BALL_POS.z;
                    float _BLOCK_DISTANCE = Vector3.Distance(_BALL_POS, _BLOCK_POS);
                    if (_BLOCK_DISTANCE <= 0.675f)
                    {
                        if (!blocker_been_hit[i])
                        {
                            blocker_been_hit[i] = true;
                            ball_Rotate_X = UnityEngine.Random.Range(0f, 1f);
                            ball_Rotate_Y = UnityEngine.Random.Range(0f, 1f);
                            ball_Rotate_Z = UnityEngine.Random.Range(-1f, 2f);
                            if (unique_Ball_Index == 6)
                            {
                                ball_Rotate_Dynamic_X = UnityEngine.Random.Range(1f, 2f);
                                ball_Rotate_Dynamic_Y = UnityEngine.Random.Range(1f, 2f);
                                ball_Rotate_Dynamic_Z = UnityEngine.Random.Range(1.5f, 3f);
                            }
                            else
                            {
                                ball_Rotate_Dynamic_X = UnityEngine.Random.Range(2f, 3f);
                                ball_Rotate_Dynamic_Y = UnityEngine.Random.Range(2f, 3f);
                                ball_Rotate_Dynamic_Z = UnityEngine.Random.Range(2f, 4f);
                            }
                            float _ANGLE = Mathf.Atan2(_BALL_POS.y - _BLOCK_POS.y, _BALL_POS.x - _BLOCK_POS.x) * 180 / Mathf.PI;
                            // Blocker below the ball (45 to 135°) throws the ball up at speed -10;
                            // blocker above the ball throws it down at speed 3. Blocker to the
                            // right of the ball (135 to 180° or -180 to -135°) sends it left, and
                            // blocker to the left (-45 to 45°) sends it right, both with sway_dir
                            // 0.75 in size. The number passed to Blocker_Hit tells which case it
                            // was.
                            if ((_ANGLE > 45) && (_ANGLE <= 135))
                            {
                                drop_time = UnityEngine.Random.Range(2.6f, 2.4f);
                                drop_speed = -10f;
                                sway_speed = 4.5f;
                                c_GAME._Blocker_Class[i].Blocker_Hit(1);
                            }
                            else if ((_ANGLE < -45) && (_ANGLE > -135))
                            {
                                drop_time = UnityEngine.Random.Range(2f, 2.2f);
                                drop_speed = 3f;
                                sway_speed = 4.5f;
                                c_GAME._Blocker_Class[i].Blocker_Hit(2);
                            }
                            else if (((_ANGLE > 135) && (_ANGLE <= 180)) || ((_ANGLE < -45) && (_ANGLE >= -180)))
                            {
                                sway_dir = -0.75f;
                                sway_speed *= 1.1f;
                                c_GAME._Blocker_Class[i].Blocker_Hit(3);
                            }
                            else if (((_ANGLE <= 45) && (_ANGLE >= 0)) || ((_ANGLE < 0) && (_ANGLE >= -45)))
                            {
                                sway_dir = 0.75f;
                                sway_speed *= 1.1f;
                                c_GAME._Blocker_Class[i].Blocker_Hit(4);
                            }
                        }
                    }
                    else
                    {
                        blocker_been_hit[i] = false;
                    }
                }
            }
			
			//ROTATION OPERATION
            if (Unique_Ball_Active)
            {
                if (!ball_z_only_rotation)
                {
                    // Spin per call in degrees is 2 × rate × sway_dir and is not scaled by
                    // Time_Delta. The rate itself eases with Time_Delta.
                    ball_Rotate_Dynamic_X = Mathf.Lerp(ball_Rotate_Dynamic_X, ball_Rotate_X, c_GAME.Time_Delta);
                    ball_Rotate_Dynamic_Y = Mathf.Lerp(ball_Rotate_Dynamic_Y, ball_Rotate_Y, c_GAME.Time_Delta);
                    ball_Rotate_Dynamic_Z = Mathf.Lerp(ball_Rotate_Dynamic_Z, ball_Rotate_Z, c_GAME.Time_Delta);
                    ball_SPECIAL.Rotate((2f * ball_Rotate_Dynamic_X) * sway_dir, (2f * ball_Rotate_Dynamic_Y) * sway_dir, (2f * ball_Rotate_Dynamic_Z) * sway_dir);
                }
                else
                {
                    ball_Rotate_Dynamic_Z = Mathf.Lerp(ball_Rotate_Dynamic_Z, ball_Rotate_Z, c_GAME.Time_Delta);
                    ball_SPECIAL.Rotate(0f, 0f, (sway_dir * ball_Rotate_Dynamic_Z));
                    if (Hecti_Show_shadow)
                    {
                        // The shadow pivot copies the ball's rotation while its child turns back
                        // by the same z, and then the edge pieces are placed again.
                        Hecti_ShadowRotate.localEulerAngles = ball_SPECIAL.localEulerAngles;
                        HecticubeShadow.localEulerAngles = new Vector3(0f, 0f, ball_SPECIAL.localEulerAngles.z * -1f);
                        Hecticube_Dynamic_Shadows();
                    }
                }
            }
			
			//UPDATE SCORE
			if(hit_paddle && !bad_hit_paddle && !call_Score) {
				call_Score = true;
                if (is_DOUBLES_Mode)
                {
                    c_GAME.DOUBLES_Score(DOUBLES_BALL_ID);
                }
                else
                {
				    c_GAME.add_score(1);
                }
			}
			
			if(wall_hit) {
				wall_hit = false;
				// The wall sound goes through this ball's own c_AUDIO reference, while the
				// professional paddle sound goes through the manager's.
				c_AUDIO.playGameSFX(1);
			}
		}
	}
}
