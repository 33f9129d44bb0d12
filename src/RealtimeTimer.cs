/*
 * Regenerates stamina up to 30, one point per 300 seconds, both while the game runs and across
 * time spent away. Pausing or quitting stores the current moment under "Exit Time". Awake and
 * regaining focus turn the elapsed seconds into whole points and delete that key, so each absence
 * is counted once. Update advances the saved partial timer every frame, shows an mm : ss countdown
 * and holds stamina at 30.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class RealtimeTimer : MonoBehaviour
{
    long tempDate;

    double QuitSeconds;
    public Text ExitTime;
    public int stamina;
    public Text StaminaText;
    public float timeDelay;
    public float timer;
    float timerCountDown;
    float exittimerbyseconds;

    int StaminaOnExit;
    public Text TimerText;

	void Awake(){
		Application.runInBackground = true; 
		if (PlayerPrefs.HasKey("stamina"))
		{
			stamina =PlayerPrefs.GetInt("stamina");
		} else
		{

			stamina = 30;
			PlayerPrefs.SetInt("stamina", stamina);
		}

		if (PlayerPrefs.HasKey("Exit Time") && stamina <30)
		{
			tempDate = System.Convert.ToInt64(PlayerPrefs.GetString("Exit Time"));
			QuitSeconds = (DateTime.Now - DateTime.FromBinary(tempDate)).TotalSeconds;

			ExitTime.text = QuitSeconds.ToString();

			exittimerbyseconds = (float)QuitSeconds;

			// Counts whole 300-second periods spent away; for example, 1000 seconds gives 3
			// points.
			StaminaOnExit = (int)((float)exittimerbyseconds / 300f);

			stamina = stamina + StaminaOnExit;
			
			if(stamina >= 30){
				stamina = 30;
			}
			StaminaText.text = stamina.ToString();
			PlayerPrefs.SetInt("stamina", stamina);

			// A short absence earns no point, so all of it goes into the saved partial timer. An
			// absence of exactly 300 seconds matches neither branch.
			if(exittimerbyseconds < 300){
				timer = PlayerPrefs.GetFloat("timer");
				timer =timer + exittimerbyseconds;
				PlayerPrefs.SetFloat("timer", timer);
			}else if(exittimerbyseconds > 300){
				// Leftover seconds after whole periods, e.g. 1000 - 900 = 100, carried into the
				// saved timer.
				float math = exittimerbyseconds - (StaminaOnExit*300f);
				timer = PlayerPrefs.GetFloat("timer") + math;
			}

			// The carried seconds plus the saved timer can pass one period; for example, 250 + 100
			// = 350 gives one more point and leaves 50.
			if(timer > 300){
				stamina += 1;
				timer = timer-300;
			}
			PlayerPrefs.SetInt("stamina", stamina);
			PlayerPrefs.SetFloat("timer", timer);
			PlayerPrefs.DeleteKey("Exit Time");

				


		}
		

		StaminaText.text = string.Empty + stamina;
		
	}
   
    // Update is called once per frame
    void Update()
    {

    	stamina = PlayerPrefs.GetInt("stamina");
    	if(stamina < 30){
			timer = timer + Time.deltaTime;

			PlayerPrefs.SetFloat("timer", timer);

			timerCountDown = 300f - timer;
			if (timer >= 300){
				
				stamina += 1;
				timer = 0;
				timerCountDown = 300f;
				PlayerPrefs.SetInt("stamina", stamina);
				StaminaText.text = stamina.ToString();
			}

			string Text = string.Empty;

			// Splits the remaining seconds into minutes and seconds; for example, 125.7 truncates
			// to 125 and shows 02 : 05.
			Text += ((int)timerCountDown / 60).ToString("00") + " : ";
			Text += ((int)timerCountDown % 60).ToString("00") + " ";
			TimerText.text = Text;
    	}
		// Runs for 30 or more, including any overshoot from offline gains, and clears the
		// countdown text.
		if(stamina > 29){

			stamina = 30;
			StaminaText.text = stamina.ToString();
			PlayerPrefs.SetInt("stamina", stamina);
			TimerText.text = string.Empty;
		}
    }
    	
	


    public void ExitScene()
    {
    	PlayerPrefs.SetString("Exit Time", System.DateTime.Now.ToBinary().ToString());

    }



    public void OnApplicationPause(bool isGamePause)
    {
        if (isGamePause)
        {
        ExitScene();
        }
    }

    public void OnApplicationFocus(bool isGameFokus)
    {
        if (isGameFokus)
        {
        	Application.runInBackground = true;
        	if(PlayerPrefs.HasKey("Exit Time") ){
        		tempDate = System.Convert.ToInt64(PlayerPrefs.GetString("Exit Time"));
				QuitSeconds = (DateTime.Now - DateTime.FromBinary(tempDate)).TotalSeconds;

				ExitTime.text = QuitSeconds.ToString();

				exittimerbyseconds = (float)QuitSeconds;

				StaminaOnExit = (int)((float)exittimerbyseconds / 300f);


				Debug.Log(exittimerbyseconds);
			}

			if(PlayerPrefs.HasKey("Exit Time")){
				stamina =PlayerPrefs.GetInt("stamina");
					
					// Here whole periods are added without a clamp and without carrying leftover
					// seconds; the next Update caps stamina at 30.
					stamina = stamina + StaminaOnExit;
					StaminaText.text = stamina.ToString();
					PlayerPrefs.SetInt("stamina", stamina);
					PlayerPrefs.DeleteKey("Exit Time");
			}
        }
    }

    public void OnApplicationQuit()
    {
    	ExitScene();
    }


}
