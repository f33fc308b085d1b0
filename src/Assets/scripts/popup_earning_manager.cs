/*
 * Shows the betting result popup. onClick_show first calls Show_earnig, which checks the chosen
 * character against first place, second place and the third slot, works out the payout and shows
 * the popup. It then fills three rows with face, level and odds, and highlights the chosen
 * character's row with its odds multiplied by odd_multiply. IEnum_onClick adds the profit stored
 * by Show_earnig to the user's gold and goes back to the previous screen.
 */
using UnityEngine;
using System.Collections;

public class popup_earning_manager : MonoBehaviour
{
	user_glad user;
	//ウィナーの演出用 --------------------------------
	public UITexture[] texFaces;
	public UILabel[] labelName;
	public UILabel[] labelODDs;
	//수익 계산
	public UILabel label_investment;
	public UILabel label_earning;
	public UILabel label_tax;
	public UILabel label_result;
	SceneManager_Game sceneManager;
	int profit;
	//-----------------------------------------------
	// Use this for initialization
	void Start () 
	{
		sceneManager = GameObject.Find("0_SceneManager").GetComponent<SceneManager_Game>();
		user = GameObject.Find("0_user").GetComponent<user_glad>();
	}
	
	public void onClick_show ()
	{
		Show_earnig();

		for(int i = 0 ; i < 3 ; i ++)
		{
			texFaces[i].mainTexture = user.facePic_texture1234[i];

			// The level shown is strength minus 35. For example, strength 40 is shown as LV5.
			int character_lv = (user.character1234[i].GetComponent<Common_character_manager>().strength - 35);
			labelName[i].text = "(LV"+character_lv.ToString()+") " + user.character1234[i].GetComponent<Common_character_manager>().names;

			if(i == 0)
				labelODDs[i].text = " X " + get_characters_firstODD(user.character1234[i]).ToString();
			
			if(i == 1)
				labelODDs[i].text = " X " + get_characters_secondODD(user.character1234[i]).ToString();

			if(i == 2)
				labelODDs[i].text = " X 1.00";

			if(user.now_character == user.character1234[i])
			{
				labelName[i].applyGradient = true;
				labelName[i].gameObject.GetComponent<TweenScale>().enabled = true;

				if(i == 0)
					labelODDs[i].text = " X " + (get_characters_firstODD(user.now_character) * user.odd_multiply).ToString();
				
				if(i == 1)
					labelODDs[i].text = " X " + (get_characters_secondODD(user.now_character) * user.odd_multiply).ToString();
			}
		}
	}
	

	IEnumerator IEnum_onClick()
	{
		//마지막 배팅결과 정산
		SceneManager_Game sceneManager = GameObject.Find("0_SceneManager").GetComponent<SceneManager_Game>();
		// profit is the value last stored by Show_earnig.
		user.myGold += profit;
		user.refresh_infos();

		sceneManager.label_myMoney.text = user.myGold.ToString();

		yield return new WaitForSeconds(0.15f);

		sceneManager.onClick_go_before();
	}
	void Show_earnig()
	{
		//배팅한 금액을
		int betMoney = user.betGold;
		//얼마나 땟습니까?
		int moneyWon = 0;

		string myChoice = user.now_character.name;
		bool is_won = false;
		bool is_lost = false;

		//firstwinner와 일치하면
		if(user.oneGameInfo.winner.ToString() == myChoice)
		{
			is_won = true;
			// The payout is truncated to int. For example, win_odd 2.5 with a bet of 100 and
			// multiplier 2 gives 500.
			moneyWon = (int)(user.win_odd * betMoney * user.odd_multiply);
			user.set_igaWorks(true , true , "game_win_1");
		}
		else if(user.oneGameInfo.second_winner.ToString() == myChoice)
		{
			is_won = true;
			moneyWon = (int)(user.second_odd * betMoney * user.odd_multiply);
			user.set_igaWorks(true , true , "game_win_2");
		}
		//돈만 토해놓고 4위권에 드셨을 때
		else if(user.character1234[2].name == myChoice)
		{
			//본전.. 거는 돈에서 끝.
			moneyWon = betMoney;
			user.set_igaWorks(true , true , "game_win_3");
		}
		else
		{
			is_lost = true;
			user.set_igaWorks(true , true , "game_lost");
		}
		GetComponent<Popup_base_component>().Show();
		if(is_lost == true)
		{
			label_result.text = string.Empty;
		}
		else
		{
			// tax is 0, so profit equals moneyWon, capped at 10,000,000.
			int tax = 0;

			profit = moneyWon - tax;

			if(profit > 10000000)
			{
				profit = 10000000;
			}

			label_result.text = "YOU GOT " + profit.ToString() + " GOLD";

			if(is_won == true)
			{
				// is_won is set only for first or second place, not when the bet is returned.
				user.is_won = true;
			}
		}
	}
	float get_characters_firstODD(GameObject character)
	{
		// Looks up the character's index in all_characters. If there are repeats, the last match
		// wins.
		int tempId = -1;
		for(int i = 0 ; i < user.all_characters.Length ; i ++)
		{
			if(user.all_characters[i] == character)
			{
				tempId = i;
			}
		}

		int count = user.oneGameInfo.win_number[tempId];
		
		// A count of 0 gives a fixed 2000. Otherwise the odds are 1000/count truncated to two
		// decimals. For example, count 3 gives 333.333, then k is 33333, so the result is 333.33.
		if(count == 0)
			return 2000;
		else
		{
			//소수점 2~3자리까지
			float temp = 1000f/count;
			int k = (int)(temp*100);
			temp = k/100f;

			return temp;
		}
			
	}

	float get_characters_secondODD(GameObject character)
	{
		int tempId = 0;
		for(int i = 0 ; i < user.all_characters.Length ; i ++)
		{
			if(user.all_characters[i] == character)
			{
				tempId = i;
			}
		}

		int count = user.oneGameInfo.second_number[tempId];

		// The same as the first-place odds, except that a zero count gives 1000.
		if(count == 0)
			return 1000;
		else
		{
			//소수점 2~3자리까지
			float temp = 1000f/count;
			int k = (int)(temp*100);
			temp = k/100f;
			
			return temp;
		}
	}
}
