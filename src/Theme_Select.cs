/*
 * Applies one colour theme to shared materials, meshes, masks and menu text, and can cycle texture
 * frames. Awake caches each menu text, lowercased when kill_AllCaps is set. Set_Colour restores
 * those cached strings, shows or hides meshes and masks, recolours each material group through its
 * index array, switches shaders and restarts the texture cycle. It then hands its enhancement flag
 * to Set_Enhancements, which later calls reuse, and returns Theme_Index.
 */
using UnityEngine;
using System.Collections;

public class Theme_Select : MonoBehaviour {
	public int Theme_Index;
	public string Theme_Name;
	public Shader unlit_Colour;
	public Shader unlit_Alpha;
	public Shader unlit_Texture;
	public int total_mat;
	public Material[] all_mats;

	public bool enhanced_BG;
	public Enhanced_Theme e_background;
	public bool enhanced_Ball;
	public int enhanced_Ball_ID;
	public bool enhanced_Paddle;
	public Material Score_Mat;

	[Header("Mesh Stuff")]
	public bool[] kill_Mesh;
	public int total_Mesh;
	public MeshRenderer[] obj_Mesh;
	public bool[] kill_Mask;
	public int total_Mask;
	public Transform[] obj_Mask;

	[Header("Type Stuff")]
	public bool kill_AllCaps;
	public int total_Type;
	public TextMesh[] menu_type;
	string[] menu_type_Store;

	[Header("Colours")]
	public int bg_ttl;
	public Material[] bg_mat;
	public int[] bg_ind;
	/// <summary>
	/// Each colour group pairs its materials with indexes into its palette: prim_mat[i] gets
	/// clr_Primary[prim_ind[i]], so prim_ind {2,0} gives the first material palette colour 2 and
	/// the second material colour 0.
	/// </summary>
	public int prim_ttl;
	public Material[] prim_mat;
	public int[] prim_ind;
	public int scnd_ttl;
	public Material[] scnd_mat;
	public int[] scnd_ind;
	public int tert_ttl;
	public Material[] tert_mat;
	public int[] tert_ind;
	public Color[] clr_Primary;
	public Color[] clr_Secondary;
	public Color[] clr_Tertiary;
	public Color[] clr_Background;

	[Header("Textures")]
	public bool uses_texture_shader;
	public bool texture_animation;
	public float anim_fps;
	public Material mat_tex_BG;
	public Material mat_tex_BG2;
	public Texture[] text_BG;
	public Texture[] text_BG2;
	public Material mat_tex_Pri_Menu;
	public Material mat_tex_Pri_Ball;
	public Texture[] text_Primary_Menu;
	public Texture[] text_Primary_Ball;
	public Material mat_tex_Sec_Menu;
	public Texture[] text_Secondary_Menu;
	public Material mat_tex_Ter_Menu, mat_tex_Ter_Menu2, mat_tex_Ter_Menu3, mat_tex_Ter_Pend, mat_tex_Ter_Pend2, mat_tex_Ter_Pend3, mat_tex_Ter_Pend4;
	public Texture[] text_Tertiary_Menu, text_Tertiary_Menu2, text_Tertiary_Menu3, text_Tertiary_Pend, text_Tertiary_Pend2, text_Tertiary_Pend3, text_Tertiary_Pend4;
	
	bool menu_type_set;

	/// <summary>
	/// Holds the last Set_Colour argument so that Set_Enhancements(true) can choose between
	/// animating and an instant shift.
	/// </summary>
	bool should_anim_enhanced;

	void Awake () {
		// The texts are read before any Set_Colour writes them, so the stored copies are the
		// originals; menu_type_set keeps Set_Colour away from the store until it is filled.
		menu_type_Store = new string[total_Type];
		for (int i = 0; i < total_Type; ++i) {
			if (kill_AllCaps) {
				menu_type_Store[i] = menu_type[i].text.ToLower();
			}
			else {
				menu_type_Store[i] = menu_type[i].text;
			}
		}
		menu_type_set = true;
	}

	public int Set_Colour(bool anim_enhanced) {
		// Stopping the earlier cycle first means only one animate_textures runs after a theme
		// change.
		StopCoroutine("animate_textures");
		should_anim_enhanced = anim_enhanced;
		if (menu_type_set) {
			for (int i = 0; i < total_Type; ++i) {
				menu_type[i].text = menu_type_Store[i];
			}
		}
		for (int i = 0; i < total_Mesh; ++i) {
			if (kill_Mesh[i]) { obj_Mesh[i].enabled = false; }
			else {
				if (!obj_Mesh[i].enabled) {
					obj_Mesh[i].enabled = true;
				}
			}
		}
		for (int i = 0; i < total_Mask; ++i) {
			if (kill_Mask[i]) { 
				obj_Mask[i].localScale = Vector3.zero;
			}
			else { 
				// A mask is rescaled only when its x scale is below 1, so a mask set larger than 1
				// keeps its scale.
				if (obj_Mask[i].localScale.x < 1.0f) {
					obj_Mask[i].localScale = new Vector3(1.0f,1.0f,1.0f);
				}
			}
		}
		for (int i = 0; i < total_mat; ++i) {
			// Every material is reset to the plain colour shader, and the first two are also given
			// render queue 2001.
			all_mats[i].shader = unlit_Colour;
			if (i < 2) {
				all_mats[i].renderQueue = 2001;
			}
		}
		Score_Mat.color = clr_Tertiary[0];
		for (int i = 0; i < prim_ttl; ++i) {
			prim_mat[i].color = clr_Primary[prim_ind[i]];
		}
		for (int i = 0; i < scnd_ttl; ++i) {
			scnd_mat[i].color = clr_Secondary[scnd_ind[i]];
		}
		for (int i = 0; i < tert_ttl; ++i) {
			tert_mat[i].color = clr_Tertiary[tert_ind[i]];
		}
		for (int i = 0; i < bg_ttl; ++i) {
			bg_mat[i].color = clr_Background[bg_ind[i]];
		}
		// Texture themes then give the first two materials the texture shader and the rest the
		// alpha shader.
		if (uses_texture_shader) {
			for (int i = 0; i < total_mat; ++i) {
				if (i >= 2) {
					all_mats[i].shader = unlit_Alpha;
				}
				else 	{ 
					all_mats[i].shader = unlit_Texture;
				}
			}
			if (texture_animation) {
				StartCoroutine("animate_textures");
			}
		}
		Set_Enhancements(true);
		return Theme_Index;
	}

	/// <summary>
	/// Shows frames 1, 2, 0, 1 and so on, one every 1/anim_fps seconds, so each texture array needs
	/// at least three entries. The cycle runs until Set_Colour stops it.
	/// </summary>
	IEnumerator animate_textures() {
		int f_i = 0;
		while(true) {
			f_i += 1;
			if (f_i == 3) {
				f_i = 0;
			}
			mat_tex_BG.mainTexture = text_BG[f_i];
			mat_tex_BG2.mainTexture = text_BG2[f_i];
			mat_tex_Pri_Ball.mainTexture = text_Primary_Ball[f_i];
			mat_tex_Pri_Menu.mainTexture = text_Primary_Menu[f_i];
			mat_tex_Sec_Menu.mainTexture = text_Secondary_Menu[f_i];
			mat_tex_Ter_Menu.mainTexture = text_Tertiary_Menu[f_i];
			mat_tex_Ter_Menu2.mainTexture = text_Tertiary_Menu2[f_i];
			mat_tex_Ter_Menu3.mainTexture = text_Tertiary_Menu3[f_i];
			mat_tex_Ter_Pend.mainTexture = text_Tertiary_Pend[f_i];
			mat_tex_Ter_Pend2.mainTexture = text_Tertiary_Pend2[f_i];
			mat_tex_Ter_Pend3.mainTexture = text_Tertiary_Pend3[f_i];
			mat_tex_Ter_Pend4.mainTexture = text_Tertiary_Pend4[f_i];
			yield return new WaitForSeconds(1f/anim_fps);
		}
	}

	/// <summary>
	/// true starts the enhanced background animation or applies an instant shift, according to the
	/// stored flag; false stops the animation. Neither does anything unless enhanced_BG is set.
	/// </summary>
	public void Set_Enhancements(bool ste) {
		if (ste) {
			if (enhanced_BG && should_anim_enhanced) {
				e_background.should_animate(true);
			}
			else if (enhanced_BG && !should_anim_enhanced) {
				e_background.Instant_Shift();
			}
		}
		else {
			if (enhanced_BG) {
				e_background.should_animate(false);
			}
		}
	}
}
