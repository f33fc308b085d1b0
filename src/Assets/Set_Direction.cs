/*
 * Turns an object to face the way it moves each frame, and provides static helpers that snap a
 * character to one of four headings or shift its position toward or away from another object.
 * Update compares the previous and current local x/z position, turns the step into a heading with
 * Atan2, and applies it through Rotation_obj. The static helpers work on world positions and act
 * along whichever horizontal axis the offset favours.
 */
using UnityEngine;

public class Set_Direction : MonoBehaviour {
	public float radian;
	float x1 = -9999;
	float z1 = -9999;
	float x2 = -9999;
	float z2 = -9999;
	
	float vectx;
	float vectz;
	
	float rotx;
	float roty;
	float rotz;
	
	
	void Start () {
		x1 = transform.localPosition.x;
		z1 = transform.localPosition.z;
	}

	
	void Update () {
		x2 = transform.localPosition.x;
		z2 = transform.localPosition.z;
	
		// Start has already replaced the -9999 sentinels in x1 and z1, so this check passes from
		// the first frame on.
		if (x1 != -9999 || z1 != -9999 || x2 != -9999 || z2 != -9999) {
			vectx = x2 - x1;
			vectz = z2 - z1;
			
			// Converts radians to degrees using 3.14 for pi. Example: a step of x 0, z 1 gives
			// atan2(1,0) ≈ 1.5708, times about 57.32, which is ≈ 90.04.
			radian = (float)(System.Math.Atan2( vectz, vectx ) * (180 / 3.14));
			
			// A still frame gives atan2(0,0) = 0, so the last heading is kept. A step straight
			// along +x also gives 0 and is skipped too.
			if (radian != 0) {
				Rotation_obj(radian);
			}
		}
		
		
		x1 = x2;
		z1 = z2;
	}
	
	private void Rotation_obj(float rotation_y) {
		rotx = transform.rotation.eulerAngles.x;
		roty = transform.rotation.eulerAngles.y;
		rotz = transform.rotation.eulerAngles.z;
		
		// Negated because Atan2 measures from +x toward +z, while Unity's positive y rotation
		// turns the other way. The x and z angles are kept as they were.
		roty = rotation_y * (-1);
			
        transform.rotation = Quaternion.Euler(rotx, roty, rotz);

	}
	
	/// <summary>
	/// Snaps the character to face 0, 90, 180 or 270 degrees, applies it, and returns the Euler
	/// angles. Example: man x=5, obj x=3 gives x1-x2 = 2 &gt; 0.4, so y becomes -180. The x tests
	/// come before z, so a diagonal offset favours x. If both offsets are within 0.4, y becomes 0.
	/// </summary>
	public static Vector3 Rotation_to_obje(GameObject man, GameObject obj) {
		float x1 = man.transform.position.x;
		float z1 = man.transform.position.z;
		
		float x2 = obj.transform.position.x;
		float z2 = obj.transform.position.z;
		
		float rotation_y = 0;
		
		if (x1 - x2 > 0.4) {
			rotation_y = 180;
		} else if (z1 - z2 > 0.4) {
			rotation_y = 270;
		} else if (x1 - x2 < -0.4) {
			rotation_y = 0;
		} else if (z1 - z2 < -0.4) {
			rotation_y = 90;
		}
		
		float rotx = man.transform.rotation.eulerAngles.x;
		float roty = rotation_y * (-1);
		float rotz = man.transform.rotation.eulerAngles.z;
		
		Vector3 limitRotValue =  new Vector3(rotx, roty, rotz);
		
        man.transform.rotation = Quaternion.Euler(limitRotValue);
		
		return limitRotValue;
	}
	
	
	/// <summary>
	/// Moves how_many units along the axis with the larger gap, toward to_obj when closer is true
	/// and away from it otherwise. Example: man x=5, obj x=2, z gap 1: that is axis 0, and since x1
	/// &gt; x2 with closer, x becomes 5 - how_many. y is kept from man.
	/// </summary>
	public static Vector3 Weight_position2(GameObject man, GameObject to_obj, bool closer, float how_many) {
		int closer_value = 1;
		
		if (!closer) closer_value = -1;
		
		float x1 = man.transform.position.x;
		float y1 = man.transform.position.y;
		float z1 = man.transform.position.z;
		
		float x2 = to_obj.transform.position.x;
		float z2 = to_obj.transform.position.z;
		
		float[] values = new float[2];
		
		values[0] = Mathf.Abs(x1 - x2);
		values[1] = Mathf.Abs(z1 - z2);
		
		
		int max_i = get_max_i(values);
		
		
		if (max_i == 0) {
			if (x1 > x2) {
				x1 -=  how_many * closer_value;
			} else {
				x1 -=  how_many * closer_value * (-1);
			}
		} else if (max_i == 1) {
			if (z1 > z2) {
				z1 -=  how_many * closer_value;
			} else {
				z1 -=  how_many * closer_value * (-1);
			}
		}
		
		return new Vector3(x1, y1, z1);
	}
	
	/// <summary>
	/// Like Weight_position2, but it picks the axis by the fixed order +x, +z, -x, -z with a 0.4
	/// dead zone instead of the larger gap. If both offsets are within 0.4, the position comes back
	/// unchanged.
	/// </summary>
	public static Vector3 Weight_position(GameObject man, GameObject to_obj, bool closer, float how_many) {
		int closer_value = 1;
		
		if (!closer) closer_value = -1;
		
		float x1 = man.transform.position.x;
		float y1 = man.transform.position.y;
		float z1 = man.transform.position.z;
		
		float x2 = to_obj.transform.position.x;
		float z2 = to_obj.transform.position.z;
		
		if (x1 - x2 > 0.4) {
			x1 -=  how_many * closer_value;
		} else if (z1 - z2 > 0.4) {
			z1 -=  how_many * closer_value;
		} else if (x1 - x2 < -0.4) {
			x1 +=  how_many * closer_value;
		} else if (z1 - z2 < -0.4) {
			z1 +=  how_many * closer_value;
		}
		
		return new Vector3(x1, y1, z1);
	}
	
	
	/// <summary>
	/// Returns the index of the first strict maximum, so a tie goes to x. If every value is 0 it
	/// returns -1, and the caller then moves nothing.
	/// </summary>
	private static int get_max_i(float[] values) {
		float max = 0;
		int maxI = -1;
		
		for (int i=0; i<values.Length; ++i) {
			if (values[i] > max) {
				max = values[i];
				maxI = i;
			}
		}
		
		return maxI;
	}

}
