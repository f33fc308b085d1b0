/*
 * Turns targetCam while a single touch or the left mouse button is dragged. Each frame, horizontal
 * movement changes the local y angle and vertical movement changes the x angle, and each is
 * clamped to its min and max. operate starts the loop, and stop_control ends it at the next check.
 * Presses in the bottom 25% of the screen within the left or right 15% edge reset the drag and do
 * not turn the camera.
 */
using UnityEngine;
using System.Collections;

public class hunt_camera_controler : MonoBehaviour 
{
	public GameObject targetCam;
	public float speed;
	public bool is_clicked;
	//카메라 행렬 제어
	public float min_y , max_y , min_x , max_x;
	bool is_stop;
	// Use this for initialization
	void Start () 
	{
		operate();
	}

	public void operate()
	{
		is_stop = false;
		StartCoroutine(Updating_moving());
	}

	public void stop_control()
	{
		is_stop = true;
	}
	IEnumerator Updating_moving()
	{
		Vector3 last_mousePos = Input.mousePosition;
		print(Screen.width);
		float gapX = 0;
		float gapY = 0;

		Vector3 now_mousePos = Vector3.zero;
		Vector3 cam_angles = Vector3.zero;
		
		while(true)
		{
			if(is_stop)
				break;
			yield return null;
			// 손가락 갯수가 1일 때 뿐만 아니라
			// 마우스의 좌클릭이 눌렸을 때의 조건도 추가합니다.
			Touch[] myTouches = Input.touches;
			
			if(myTouches.Length == 1 || Input.GetMouseButtonDown(0))
			{
				if(!is_clicked)
				{
					is_clicked = true;
					last_mousePos = Input.mousePosition;
					// The first frame of a press only records the start position, so the camera
					// does not jump on the first delta.
					continue;
				}
			}
			
			// 손가락 갯수가 1개가 아닐 때 (마우스 좌클릭을 누르고 있을 때는 빼고)
			if(myTouches.Length > 1 || (myTouches.Length == 0 && !is_clicked))
			{
				// Multi-touch, or no touch while no click is held, resets the drag. A held mouse
				// has zero touches but keeps is_clicked until the button is released.
				is_clicked = false;
				last_mousePos = Input.mousePosition;
				continue;
			}
			if(Input.mousePosition.x > Screen.width*0.85f)
			{
				if(Input.mousePosition.y < Screen.height*0.25f)
				{				
					is_clicked = false;
					last_mousePos = Input.mousePosition;
					continue;
				}
			}
			if(Input.mousePosition.x < Screen.width*0.15f)
			{
				if(Input.mousePosition.y < Screen.height*0.25f)
				{
					is_clicked = false;
					last_mousePos = Input.mousePosition;
					continue;
				}
			}
			// 카메라 회전은 딱 클릭 하고 움직일 때만...
			if(is_clicked)
			{
				now_mousePos = Input.mousePosition;
				
				gapX = now_mousePos.x - last_mousePos.x;
				
				cam_angles = targetCam.transform.localEulerAngles;
				cam_angles.y += gapX * -speed;
				//저각, 고각 수정하기.
				if(cam_angles.y > 180 && cam_angles.y < 360 + min_y)
				{
					cam_angles.y = min_y;
				}
				if(cam_angles.y > max_y && cam_angles.y <= 180)
				{
					cam_angles.y = max_y;
				}
				targetCam.transform.localEulerAngles = cam_angles;
				
				gapY = now_mousePos.y - last_mousePos.y;
				cam_angles = targetCam.transform.localEulerAngles;
				cam_angles.x += gapY * speed;	
				//저각, 고각 수정하기.
				if(cam_angles.x > 180 && cam_angles.x < 360 + min_x)
				{
					cam_angles.x = min_x;
				}
				if(cam_angles.x > max_x && cam_angles.x <= 180)
				{
					cam_angles.x = max_x;
				}
				targetCam.transform.localEulerAngles = cam_angles;
			}

			if(Input.GetMouseButtonUp(0))
				is_clicked = false;
			
			// Updated every frame, so each gap is the movement since the last frame, not since the
			// press began.
			last_mousePos = Input.mousePosition;
		}
	}
}
