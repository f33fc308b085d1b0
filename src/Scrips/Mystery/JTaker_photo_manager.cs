/*
 * Captures square snapshots around character faces into textures stored on the "0_user" object.
 * takePhoto renders a camera into a temporary screen-sized RenderTexture and copies a centred
 * square out of it. IEnum_takePhotos lowers "Characters" and takes one main photo. It then moves
 * the scene's main camera under each of four chosen characters, waiting a frame before and after
 * each capture.
 */
using UnityEngine;
using System.Collections;

public class JTaker_photo_manager : MonoBehaviour
{
	public GameObject targetCam;

	public void take_facePhoto(){
		user_glad user = GameObject.Find("0_user").GetComponent<user_glad>();
		// Square centred at 50.5% of the width and 70% of the height, with a side of about 30% of
		// the screen height.
		user.facePic_texture = takePhoto(targetCam.GetComponent<Camera>(),0.505f,0.7f,0.3f);
	}

	public IEnumerator IEnum_takePhotos(){
		SceneManager_select sceneManager = GameObject.Find("0_SceneManager").GetComponent<SceneManager_select>();
		user_glad user = GameObject.Find("0_user").GetComponent<user_glad>();
		//first
		GameObject Characters = GameObject.Find("Characters");
		Vector3 charactersPos = Characters.transform.localPosition;
		// Lowers the group before the first shot; it is not moved back afterwards.
		charactersPos.y = -0.09f;
		Characters.transform.localPosition = charactersPos;
		user.facePic_texture = takePhoto(targetCam.GetComponent<Camera>(),0.505f,0.5f,0.3f);


		// four images
		user.character1234 = get_games_1234(user);
		user.facePic_texture1234 = new Texture2D[4];
		GameObject cameraObj = sceneManager.mainCam.gameObject;
		for(int i =0;i<4;i++){
			// Reparenting and zeroing only local z keeps the camera's x and y offsets.
			cameraObj.transform.parent = user.character1234[i].transform;
			Vector3 pos = cameraObj.transform.localPosition;
			pos.z = 0;
			cameraObj.transform.localPosition = pos;
			yield return null;
			user.facePic_texture1234[i] = takePhoto(targetCam.GetComponent<Camera>(),0.505f,0.5f,0.3f);
			yield return null;
		}

		// Runs once, after the camera has ended up under the fourth character.
		cameraObj.GetComponent<AudioListener>().enabled = false;
		yield return null;
		
	}

	private Texture2D takePhoto(Camera targetCam,float centerX_ration,float centerY_ratio,float picWith_ratio){
		int rad_x;
		int rad_y;
		int height;
		int width;
		
		// The side is forced to be odd. Example: height 1080 and ratio 0.3 give (int)162*2+1 =
		// 325.
		int picWidth = (int)((picWith_ratio*Screen.height/2))*2+1;
		int picHeight = (int)((picWith_ratio*Screen.height/2))*2+1;
		
		rad_y = (int)((centerY_ratio*Screen.height)-(picHeight/2));
		int y2 = (int)((centerY_ratio*Screen.height)+(picHeight/2));
		// Recomputed from the rounded edges so the rectangle spans rad_y through y2 inclusive.
		// Example: centre 540 and half-size 162 give 378..702, a height of 325.
		picHeight = y2 - rad_y + 1;
		
		
		rad_x = (int)((centerX_ration*Screen.width)-(picWidth/2));
		int x2 = (int)((centerX_ration*Screen.width)+(picWidth/2));
		picWidth = x2 - rad_x + 1;
		
		height = picHeight;
		width = picWidth;	
		
		
		Texture2D returnVal = new Texture2D(width,height,TextureFormat.RGB24,false);
		
		
		RenderTexture rt =new RenderTexture(Screen.width,Screen.height,24);
		targetCam.targetTexture = rt;
		
		targetCam.Render();
		
		RenderTexture.active =rt;
		returnVal.ReadPixels(new Rect(rad_x,rad_y,width,height),0,0,true);
		
		targetCam.targetTexture = null;
		RenderTexture.active = null;
		
		// Frees the RenderTexture only after it is unbound. Apply then commits the copied pixels
		// to the texture.
		Destroy(rt);
		returnVal.Apply();
		return returnVal;
	}

	/// <summary>
	/// Returns the winner, then the runner-up, then the two round-2 losers with the weaker one (or
	/// the first game's loser on a tie) in slot 2. Characters are found by their numeric object
	/// names.
	/// </summary>
	public GameObject[] get_games_1234(user_glad user){
		GameObject[] returnVal = new GameObject[4];
		//round 3
		int num = user.oneGameInfo.winner;
		int num2 = user.oneGameInfo.second_winner;
		returnVal[0] = GameObject.Find(num.ToString());
		returnVal[1] = GameObject.Find(num2.ToString());
		//round2
		int rIndex1 = user.oneGameInfo.round2_games[0].looser;
		int rIndex2 = user.oneGameInfo.round2_games[1].looser;
		GameObject rCharater1 = GameObject.Find(rIndex1.ToString());
		GameObject rCharater2 = GameObject.Find(rIndex2.ToString());
		if(rCharater1.GetComponent<Common_character_manager>().strength <= rCharater2.GetComponent<Common_character_manager>().strength){
			returnVal[2] = rCharater1;
			returnVal[3] = rCharater2;
		}else{
			returnVal[3] = rCharater1;
			returnVal[2] = rCharater2;
		}
		return returnVal;

	}
}
