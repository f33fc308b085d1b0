/*
 * Holds ten inspector-assigned integer arrays and returns one of them, chosen by the last decimal
 * digit of an integer key.
 */
using UnityEngine;

public class RandomArrays : MonoBehaviour {
	public int[] random0;
	public int[] random1;
	public int[] random2;
	public int[] random3;
	public int[] random4;
	public int[] random5;
	public int[] random6;
	public int[] random7;
	public int[] random8;
	public int[] random9;
	
	public int[] get_characterInt(int value) {
		// Example: 47 % 10 is 7, so random7 is returned; a negative key such as -3 gives -3, which
		// matches no test, so random9 is returned.
		if (value % 10 == 0) {
			return random0;	
		} else if (value % 10 == 1) {
			return random1;	
		} else if (value % 10 == 2) {
			return random2;	
		} else if (value % 10 == 3) {
			return random3;	
		} else if (value % 10 == 4) {
			return random4;	
		} else if (value % 10 == 5) {
			return random5;	
		} else if (value % 10 == 6) {
			return random6;	
		} else if (value % 10 == 7) {
			return random7;	
		} else if (value % 10 == 8) {
			return random8;
		} else {
			return random9;
		}
	}
}
