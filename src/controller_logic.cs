/*
 * Runs a five-step bit puzzle. Each step shows an 8-character target of 0s and 1s in tx_result and
 * a working value in tx_current that starts at all zeros. Each public operation spends one move,
 * rewrites tx_current by rotating it or applying a bitwise operation, and then calls refresh.
 * refresh either moves on to the next step or hides the buttons and replays the same step once
 * moves run out; both go through the delayed load_sublevel coroutine. After the fifth win it calls
 * game_over on the main_controller's m_controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class controller_logic : MonoBehaviour
{
	[System.Serializable] public class StringEvent : UnityEngine.Events.UnityEvent<string> {}
	public TextMesh tx_result;
	public TextMesh tx_current;
	/// <summary>
	/// Moves remaining in this step; refresh treats a value below 1 as a loss.
	/// </summary>
	int buttons_left;
	int buttons_count;
	int current_sublevel;
	/// <summary>
	/// Indexed by current_sublevel; it needs five entries, one button set for each step.
	/// </summary>
	public GameObject[] buttons_kit;
	IEnumerator coroutine;
	m_controller m_cont;
	public UnityEngine.Events.UnityEvent on_win;
	public UnityEngine.Events.UnityEvent on_lose;
	public UnityEngine.Events.UnityEvent win1;
	public UnityEngine.Events.UnityEvent win2;
	public UnityEngine.Events.UnityEvent win3;
	public UnityEngine.Events.UnityEvent win4;
	void Start()
    {
		m_cont = GameObject.Find("main_controller").GetComponent<m_controller>();
		// Delay 0, so the first step appears straight away.
		StartCoroutine(load_sublevel(0));
	}
	/// <summary>
	/// The match is tested before the move count, so a move that uses up the last button but
	/// reaches the target still counts as a win.
	/// </summary>
	void refresh(){
		if(tx_result.text == tx_current.text){
			if(on_win != null) on_win.Invoke();
			for (int i = 0; i < buttons_kit[current_sublevel].transform.childCount; i++)
			{
				buttons_kit[current_sublevel].transform.GetChild(i).gameObject.SetActive(false);
			}
			// After this, 1 to 4 fire win1 to win4, and 5 ends the game.
			current_sublevel++;
			if(current_sublevel == 1){
				if(win1 != null) win1.Invoke();
			}
			if(current_sublevel == 2){
				if(win2 != null) win2.Invoke();
			}
			if(current_sublevel == 3){
				if(win3 != null) win3.Invoke();
			}
			if(current_sublevel == 4){
				if(win4 != null) win4.Invoke();
			}
			if(current_sublevel == 5){
				m_cont.game_over();
			}
			// At 5, none of the branches in load_sublevel match, so no new button set is shown.
			StartCoroutine(load_sublevel(2f));
		} else if(buttons_left < 1){
			for (int i = 0; i < buttons_kit[current_sublevel].transform.childCount; i++)
			{
				buttons_kit[current_sublevel].transform.GetChild(i).gameObject.SetActive(false);
			}
			StartCoroutine(load_sublevel(2f));
			if(on_lose != null) on_lose.Invoke();
		}
	}
	IEnumerator load_sublevel(float delay){
		yield return new WaitForSeconds(delay);
		// Each branch sets the target, zeroes tx_current, sets the move budget (5, 6, 7, 8, then
		// 10) and shows that step's buttons.
		if(current_sublevel == 0){
		tx_result.text = 			"01010000";
		tx_current.text = 			"00000000";
		buttons_count = 5;
		buttons_left = 5;
		buttons_kit[current_sublevel].SetActive(true);
		for (int i = 0; i < buttons_kit[current_sublevel].transform.childCount; i++)
		{
			buttons_kit[current_sublevel].transform.GetChild(i).gameObject.SetActive(true);
		}
		}
		if(current_sublevel == 1){
		tx_result.text = 			"00010111";
		tx_current.text = 			"00000000";
		buttons_count = 6;
		buttons_left = 6;
		buttons_kit[current_sublevel].SetActive(true);
		for (int i = 0; i < buttons_kit[current_sublevel].transform.childCount; i++)
		{
			buttons_kit[current_sublevel].transform.GetChild(i).gameObject.SetActive(true);
		}
		}
		if(current_sublevel == 2){
		tx_result.text = 			"00101000";
		tx_current.text = 			"00000000";
		buttons_count = 7;
		buttons_left = 7;
		buttons_kit[current_sublevel].SetActive(true);
		for (int i = 0; i < buttons_kit[current_sublevel].transform.childCount; i++)
		{
			buttons_kit[current_sublevel].transform.GetChild(i).gameObject.SetActive(true);
		}
		}
		if(current_sublevel == 3){
		tx_result.text = 			"00110000";
		tx_current.text = 			"00000000";
		buttons_count = 8;
		buttons_left = 8;
		buttons_kit[current_sublevel].SetActive(true);
		for (int i = 0; i < buttons_kit[current_sublevel].transform.childCount; i++)
		{
			buttons_kit[current_sublevel].transform.GetChild(i).gameObject.SetActive(true);
		}
		}
		if(current_sublevel == 4){
		tx_result.text = 			"00010101";
		tx_current.text = 			"00000000";
		buttons_count = 10;
		buttons_left = 10;
		buttons_kit[current_sublevel].SetActive(true);
		for (int i = 0; i < buttons_kit[current_sublevel].transform.childCount; i++)
		{
			buttons_kit[current_sublevel].transform.GetChild(i).gameObject.SetActive(true);
		}
		}
	}
	/// <summary>
	/// Rotates right shift_p times with wraparound: "00000001" becomes "10000000" after one shift.
	/// Both strings must stay 8 characters long.
	/// </summary>
	public void shift_right(int shift_p){
		buttons_left -= 1;
		for (int i = 0; i < shift_p; i++)
		{
			tx_current.text = tx_current.text.Substring(7,1) + tx_current.text.Substring(0,7);
		}
		
		refresh();
	}
	/// <summary>
	/// Rotates left with wraparound: "10000000" becomes "00000001".
	/// </summary>
	public void shift_left(int shift_p){
		buttons_left -= 1;
		for (int i = 0; i < shift_p; i++)
		{
			tx_current.text = tx_current.text.Substring(1,7) + tx_current.text.Substring(0, 1);
		}
		
		refresh();
	}
	/// <summary>
	/// bits must hold at least 8 characters. Example: "01010111" AND "00001111" gives "00000111".
	/// </summary>
	public void logic_and(string bits){
		buttons_left -= 1;
		string result = string.Empty;
		for (int i = 0; i < 8; i++)
		{
			if(bits.Substring(i,1) == "1" && tx_current.text.Substring(i,1) == "1"){
				result += "1";
			} else {
				result += "0";
			}
		}
		tx_current.text = result;
		refresh();
	}
	/// <summary>
	/// A position gives 0 only when both inputs are 0 there.
	/// </summary>
	public void logic_or(string bits){
		buttons_left -= 1;
		string result = string.Empty;
		for (int i = 0; i < 8; i++)
		{
			if(bits.Substring(i,1) == "0" && tx_current.text.Substring(i,1) == "0"){
				result += "0";
			} else {
				result += "1";
			}
		}
		tx_current.text = result;
		refresh();
	}
	/// <summary>
	/// A position gives 0 where the characters are equal and 1 where they differ.
	/// </summary>
	public void logic_xor(string bits){
		buttons_left -= 1;
		string result = string.Empty;
		for (int i = 0; i < 8; i++)
		{
			if(bits.Substring(i,1) == tx_current.text.Substring(i,1)){
				result += "0";
			} else {
				result += "1";
			}
		}
		tx_current.text = result;
		refresh();
	}
	/// <summary>
	/// Flips every position and uses one move.
	/// </summary>
	public void logic_not(){
		buttons_left -= 1;
		string result = string.Empty;
		for (int i = 0; i < 8; i++)
		{
			if(tx_current.text.Substring(i,1) == "1"){
				result += "0";
			} else {
				result += "1";
			}
		}
		tx_current.text = result;
		refresh();
	}
}
