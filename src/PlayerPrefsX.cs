/*
 * Stores arrays and Vector3 values in PlayerPrefs as single strings. Numbers and bools are joined
 * with '|', and strings with a chosen separator, '\n' by default. Readers split on the same
 * character and convert each part.
 */
using UnityEngine;
using System;
using System.Text;


public static class PlayerPrefsX
{

	// 構造体の保存はこれだけでOK
	public static bool SetVector3(string key, Vector3 vector){
		// A Vector3 is stored as a three-float array; for example (1, 2, 3) is saved as "1|2|3".
		return SetFloatArray (key, new float[]{ 
			vector.x,
			vector.y,
			vector.z
		});
	}
	public static Vector3 GetVector3(string key){
		var floats = GetFloatArray (key);
		// A missing key reads as an empty array, so it and any stored array shorter than 3 give
		// Vector3.zero.
		if( floats.Length < 3 )return Vector3.zero;
		return new Vector3 (floats [0], floats [1], floats [2]);
	}


	// 配列の保存
	public static bool SetBoolArray(string key,  params bool[] boolArray) {
		// Empty arrays are rejected and not stored, so a saved key always holds at least one
		// element.
		if (boolArray.Length == 0) {
			return false;
		} 

		StringBuilder builder = new StringBuilder();
		// Every element but the last is followed by '|'; bools are written as bool.ToString, for
		// example "True|False".
		for (int i = 0; i < boolArray.Length - 1; i++) {
			builder.Append(boolArray[i]).Append("|");
		}
		builder.Append(boolArray[boolArray.Length - 1]);

		try{
			PlayerPrefs.SetString(key, builder.ToString());
		} catch (Exception){
			return false;
		}
		return true;
	}

	// 配列の取得
	public static bool[] GetBoolArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			string boolArrayString = PlayerPrefs.GetString(key);
			// "|"[0] is the '|' char. Convert throws on any part it cannot parse, so the stored
			// text must keep the writer's format.
			string[] tmp = boolArrayString.Split("|"[0]);
			bool[] boolArray = new bool[tmp.Length];
			for (int i = 0; i < tmp.Length; ++i) {
				boolArray[i] = Convert.ToBoolean(tmp[i]);
			}
			return boolArray;
		} else {
			return new bool[0];
		}
	}

	// 値が初期化されていなかった場合の対処付きの取得メソッド
	public static bool[] GetBoolArray( string key, bool defaultValue, int defaultSize ) {
		// Defaults apply only when the key is absent; a stored array is returned as is, whatever
		// its length.
		if( PlayerPrefs.HasKey( key ) ) {
			return GetBoolArray( key );
		}

		bool[] boolArray = new bool[defaultSize];
		for( int i=0; i<defaultSize; i++ ) {
			boolArray[i] = defaultValue;
		}
		return boolArray;
	}




	// int の配列の保存
	public static bool SetIntArray(string key, params int[] intArray) {
		// Same format as bools: SetIntArray("k", 3, 5) stores "3|5", and GetIntArray("k") returns
		// {3, 5}.
		if (intArray.Length == 0) {
			return false;
		} 
		
		StringBuilder builder = new StringBuilder();
		for (int i = 0; i < intArray.Length - 1; i++) {
			builder.Append(intArray[i]).Append("|");
		}
		builder.Append(intArray[intArray.Length - 1]);
		
		try{
			PlayerPrefs.SetString(key, builder.ToString());
		} catch (Exception){
			return false;
		}
		return true;
	}
	
	// int の配列の取得
	public static int[] GetIntArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			string intArrayString = PlayerPrefs.GetString(key);
			string[] tmp = intArrayString.Split("|"[0]);
			int[] intArray = new int[tmp.Length];
			for (int i = 0; i < tmp.Length; ++i) {
				intArray[i] = Convert.ToInt32(tmp[i]);
			}
			return intArray;
		} else {
			return new int[0];
		}
	}
	
	// 値が初期化されていなかった場合の対処付きの取得メソッド
	public static int[] GetIntArray( string key, int defaultValue, int defaultSize ) {
		if( PlayerPrefs.HasKey( key ) ) {
			return GetIntArray( key );
		}
		
		int[] intArray = new int[defaultSize];
		for( int i=0; i<defaultSize; i++ ) {
			intArray[i] = defaultValue;
		}
		return intArray;
	}


	// float の配列の保存
	public static bool SetFloatArray(string key, params float[] floatArray) {
		if (floatArray.Length == 0) {
			return false;
		} 
		
		StringBuilder builder = new StringBuilder();
		for (int i = 0; i < floatArray.Length - 1; i++) {
			builder.Append(floatArray[i]).Append("|");
		}
		builder.Append(floatArray[floatArray.Length - 1]);
		
		try{
			PlayerPrefs.SetString(key, builder.ToString());
		} catch (Exception){
			return false;
		}
		return true;
	}

	// float の配列の取得
	public static float[] GetFloatArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			string floatArrayString = PlayerPrefs.GetString(key);
			string[] tmp = floatArrayString.Split("|"[0]);
			float[] floatArray = new float[tmp.Length];
			for (int i = 0; i < tmp.Length; ++i) {
				floatArray[i] = Convert.ToSingle(tmp[i]);
			}
			return floatArray;
		} else {
			return new float[0];
		}
	}
	
	// 値が初期化されていなかった場合の対処付きの取得メソッド
	public static float[] GetFloatArray( string key, float defaultValue, int defaultSize ) {
		if( PlayerPrefs.HasKey( key ) ) {
			return GetFloatArray( key );
		}
		
		float[] floatArray = new float[defaultSize];
		for( int i=0; i<defaultSize; i++ ) {
			floatArray[i] = defaultValue;
		}
		return floatArray;
	}





	// string の配列の保存
	public static bool SetStringArray(string key, char separator, params string[] stringArray) {
		if (stringArray.Length == 0) {
			return false;
		} 
		try{
			// Elements must not contain the separator, or they come back split into more elements.
			PlayerPrefs.SetString(key, String.Join(separator.ToString(), stringArray));
		} catch (Exception){
			return false;
		}
		return true;
	}
	
	// '\n'で区切られた string の配列の保存
	public static bool SetStringArray(string key, params string[] stringArray) {
		// Uses '\n' so it pairs with the GetStringArray overloads that take no separator.
		if (!SetStringArray(key, '\n', stringArray)) {
			return false;
		}
		return true;
	}
	
	// char で区切られた string の配列の取得
	public static string[] GetStringArray(string key, char separator) {
		if (PlayerPrefs.HasKey(key)) {
			return PlayerPrefs.GetString(key).Split(separator);
		} else {
			return new string[0];
		}
	}
	
	// '\n'で区切られた string の配列の取得
	public static string[] GetStringArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			return PlayerPrefs.GetString(key).Split('\n');
		} else {
			return new string[0];
		}
	}

	// char で区切られた string の配列の取得
	public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize) {
		// With the key present, the defaults are ignored and the split result is returned.
		if (PlayerPrefs.HasKey(key)) {
			return PlayerPrefs.GetString(key).Split(separator);
		} else {
			string[] stringArray = new string[defaultSize];
			for(int i=0; i<defaultSize; i++) {
				stringArray[i] = defaultValue;
			}
			return stringArray;
		}
	}
	
	// '\n'で区切られた string の配列の取得
	public static string[] GetStringArray(string key, string defaultValue, int defaultSize) {
		return GetStringArray(key, '\n', defaultValue, defaultSize);
	}




}
