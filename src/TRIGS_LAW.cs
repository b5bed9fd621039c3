/*
 * Writes an integer as 21 random characters and reads it back. Awake tags the 79 consecutive
 * characters from '0' alternately 0 and 1. val_en picks, for each bit from 20 down to 0, a random
 * character whose tag equals that bit, and val_de sums the powers of two of the tag-1 characters,
 * counted from the end of the string.
 */
using UnityEngine;

public class TRIGS_LAW : MonoBehaviour {
	char[] c_list = new char[79];
	int[] c_switch = new int[79];

	void Awake() {
		char t_c = '0';
		int switcher = 0;
		for (int i = 0; i < 79; i += 1) {
			c_list[i] = t_c;
			c_switch[i] = switcher;
			if (switcher == 1) {switcher = 0;} else { switcher = 1;}
			t_c += (char)1;
		}
    }

	public string val_en(int g_S) {
		int big_int = g_S;
		bool big = false;
		string o = string.Empty;
		string p = string.Empty;
		for (int x = 20; x >= 0; x -= 1) {
			int y = 0;
			// This greedy bit test sets all 21 bits for inputs of 2097151 or more and sets none
			// for negative inputs.
			if (Mathf.Pow (2f,x) <= big_int) {
				if(!big) {
					big = true;
				}
				y = 1;
				big_int -= (int)Mathf.Pow (2f,x);
			}
			int i = Random.Range (0,79);
			while (c_switch[i] != y || (c_list[i] == '<' || c_list[i] == '~' || c_list[i] == '>' || c_list[i] == '"') ) {
				i = Random.Range (0,79);
			}
			o += y;
			p += c_list[i];
		}
		return p;
	}

	public int val_de(string g_S) {
		string o = string.Empty;
		int total = 0;
		for (int gk = 0; gk < g_S.Length; gk += 1) {
			int yu = 0;
			for(int i = 0; i < 79; i += 1) {
				if(g_S[gk] == c_list[i]) {
					if((c_switch[i] == 1)) {
						yu = 1;
						total += (int)Mathf.Pow(2f,((g_S.Length-1)-gk)) ;
					}
				}
			}
			o += yu;
		}
		return total;
	}
}
