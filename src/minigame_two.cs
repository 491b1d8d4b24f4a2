/*
 * Plays a memory game with four lights. Update flashes a random sequence, and btn_press checks the
 * player's presses against it. game_state drives both: 1 shows the sequence, 2 accepts presses and
 * 3 stops play. A fully correct answer lengthens the sequence by one and replays it after
 * next_sbl's one-second pause. A wrong press replays the same sequence. Once lights_count passes
 * 7, it calls game_over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class minigame_two : MonoBehaviour
{
	[System.Serializable] public class StringEvent : UnityEngine.Events.UnityEvent<string> {}
	private int[] light_states = new int[20];
	public GameObject[] light_go;
	private int lights_count;
	private int current_light;
	private int current_button;
	private int game_state;
	private float clk;
	private m_controller m_cont;
	public UnityEngine.Events.UnityEvent on_win;
	public UnityEngine.Events.UnityEvent on_lose;
	public UnityEngine.Events.UnityEvent beep;
	public UnityEngine.Events.UnityEvent hint1;
	public UnityEngine.Events.UnityEvent hint2;
	private bool beep_true;
    // Start is called before the first frame update
    void Start()
    {
		randomize_lights();
		lights_count = 2;
		m_cont = GameObject.Find("main_controller").GetComponent<m_controller>();
		current_light = 0;
		current_button = 0;
		game_state = 1;
		// Starting at -1 gives a one-second pause before the first flash.
		clk = -1;
		beep_true = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(game_state == 1){
			clk += Time.deltaTime;
			if(clk < 0.6f && clk > 0f){
				if(beep_true){
					beep_true = false;
					if(beep != null) beep.Invoke();
				}
				light_go[light_states[current_light]-1].SetActive(true);
				}
			if(clk > 0.6f){
				for (int i = 0; i < 4; i++)
				{
					light_go[i].SetActive(false);
				}
			}
			// Each light stays on for 0.6 s inside a 0.8 s cycle. Indices 0 to lights_count are
			// shown, so a lights_count of 2 means three flashes.
			if(clk > 0.8f){
				clk = 0f;
				beep_true = true;
				current_light++;
				if(current_light > lights_count){
					game_state = 2;
					current_light = 0;
					current_button = 0;
				}
			}
		} else {
			clk += Time.deltaTime;
			if(clk > 0.6f){
			clk = 0;
				for (int i = 0; i < 4; i++)
				{
					light_go[i].SetActive(false);
				}
			}
		}
    }
	void randomize_lights(){
		for (int i = 0; i < 19; i++)
		{
			// The int overload of Range excludes its upper bound, so the values are 1 to 4,
			// matching light_go indices 0 to 3.
			light_states[i] = Random.Range(1,5);
		}
	}
	public void btn_press(int btn_id){
		if(game_state == 2){
			if(btn_id == light_states[current_button]){
				current_button++;
				// lights_count starts at 2, so the game ends after the rounds with lights_count 2
				// to 7.
				if(current_button > lights_count){
					randomize_lights();
					lights_count += 1;
					StartCoroutine(next_sbl());
					clk = 0f;
					current_button = 0;
					if(on_win != null) on_win.Invoke();
					if(lights_count > 7){
						game_state = 3;
						m_cont.game_over();
					} 
				}
				clk = 0f;
			} else {
				current_button = 0;
				game_state = 1;
				clk = 0f;
				if(on_lose != null) on_lose.Invoke();
			}
		}
	}
	IEnumerator next_sbl(){
		yield return new WaitForSeconds(1f);
		if(lights_count > 7){
			game_state = 3;
		} else {
			game_state = 1;
		}
		clk = 0f;
	}
}
