/*
 * A Unity level-select screen that cycles through eleven lap slots by swipe or on-screen arrows,
 * tweening a "cars" object to a per-slot marker and storing the chosen scene name under the
 * PlayerPrefs key "levelName". Slots 4 to 10 are locked while their PlayerPrefs value ("lap4" to
 * "lap10", re-read every LateUpdate) is 0; a locked slot shows a lock texture and clears goRace,
 * which hides the race button and makes select do nothing. OnGUI draws the arrows, the race and
 * back buttons and, while "lap10" is 0, an unlock button. That button opens a popup window
 * offering either to buy laps 4 to 10 for 4000 coins or to start earning coins. CurrencyEarned
 * ends the earning state and adds the reported amount to "tCoins".
 */
using UnityEngine;

[System.Serializable]
public class lapSelect : MonoBehaviour
{
	public string activeLapName;
	public GUISkin skin;
	public GUIStyle unlockStyle;
	public Texture nextBtn;
	public Texture prevBtn;
	public Texture selectBtn;
	public Texture backBtn;
	public string lapName = "islamabad";
	public Texture lockTexture;
	/// <summary>
	/// next and prev find the current slot by comparing currentLap with these fields, but the scene
	/// name written to levelName is a literal in each branch, so editing one of these in the
	/// Inspector changes navigation only, not which scene loads; if two fields held equal strings,
	/// the first matching branch would always win.
	/// </summary>
	public string lap1 = "islamabad";
	public string lap2 = "level2";
	public string lap3 = "level3";
	public string lap4 = "level4";
	public string lap5 = "level5";
	public string lap6 = "level6";
	public string lap7 = "level7";
	public string lap8 = "level8";
	public string lap9 = "level9";
	public string lap10 = "level10";
	public string lap11 = "level11";
	/// <summary>
	/// Overwritten every LateUpdate from PlayerPrefs "lap2" to "lap10", so Inspector values do not
	/// last; 0, which is also what GetInt returns for a missing key, means locked, and only the
	/// fields for laps 4 to 10 are ever tested.
	/// </summary>
	public int unlockLap2Points;
	public int unlockLap3Points;
	public int unlockLap4Points;
	public int unlockLap5Points;
	public int unlockLap6Points;
	public int unlockLap7Points;
	public int unlockLap8Points;
	public int unlockLap9Points;
	public int unlockLap10Points;
	private int lapNum;
	public bool showLock;
	/// <summary>
	/// Gates both the race button in OnGUI and select itself, so a locked slot cannot be started
	/// either way.
	/// </summary>
	public bool goRace = true;
	public string currentLap;
	public bool isEarning;
	public int earnedPointsInt;
	/// <summary>
	/// Computed once from the screen size at field initialisation, giving a window two thirds of
	/// the screen width wide, half the screen width tall, and centred; on a 1200x800 screen that is
	/// x 200, y 400-300 = 100, width 800, height 600.
	/// </summary>
	private Rect windowRect = new Rect(Screen.width / 2 - Screen.width / 1.5f / 2, Screen.height / 2 - Screen.width / 2 / 2, Screen.width / 1.5f, Screen.width / 2);
	public Texture server;
	public bool showPop;
	public Texture purchasePopup;
	public Texture earnPopup;
	/// <summary>
	/// Chosen when the unlock button is clicked; dataWindow both draws it and compares it against
	/// purchasePopup and earnPopup to decide what its confirm button does.
	/// </summary>
	private Texture pop;
	
	public virtual void Start()
	{
		// Resets the stored scene and the current slot together so that select matches the first
		// slot shown, whatever a previous visit left behind.
		PlayerPrefs.SetString("levelName", "islamabad");
		currentLap = lap1;
		lapNum = 0;
		// Restores normal time in case an earlier scene left timeScale at another value, which
		// would also affect the iTween moves.
		Time.timeScale = 1;
		// The detector spans the whole screen, so a swipe anywhere steps the selection just like
		// the arrow buttons.
		UISwipeDetector uiSwipeDetector = UISwipeDetector.create(new Rect(0, 0, Screen.width, Screen.height), 1);
		uiSwipeDetector.onSwipe += detectedSwipe;
	}
	
	public virtual void detectedSwipe(UISwipeDetector sender, SwipeDirection direction)
	{
		// A right swipe goes back and a left swipe goes forward; any other direction is ignored.
		if (direction == SwipeDirection.Right)
		{
			prev();
		}
		else
		{
			if (direction == SwipeDirection.Left)
			{
				next();
			}
		}
	}
	
	public virtual void LateUpdate()
	{
		// LoadLevel takes effect later, so the lock values below are still read on this frame.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Application.LoadLevel("player_select");
		}
		// Re-reading every frame lets a purchase made in dataWindow reach these fields on the next
		// frame, but showLock and goRace are only recomputed in next and prev.
		unlockLap2Points = PlayerPrefs.GetInt("lap2");
		unlockLap3Points = PlayerPrefs.GetInt("lap3");
		unlockLap4Points = PlayerPrefs.GetInt("lap4");
		unlockLap5Points = PlayerPrefs.GetInt("lap5");
		unlockLap6Points = PlayerPrefs.GetInt("lap6");
		unlockLap7Points = PlayerPrefs.GetInt("lap7");
		unlockLap8Points = PlayerPrefs.GetInt("lap8");
		unlockLap9Points = PlayerPrefs.GetInt("lap9");
		unlockLap10Points = PlayerPrefs.GetInt("lap10");
	}
	
	/// <summary>
	/// Steps forward through slot 1, 2, …, 11 and wraps to 1; if currentLap matches no slot field,
	/// nothing changes.
	/// </summary>
	public virtual void next()
	{
		if (currentLap == lap1)
		{
			currentLap = lap2;
			lapNum = 1;
			PlayerPrefs.SetString("levelName", "level2");
			// Each branch looks the objects up by name again and tweens over 2 seconds.
			iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car2Pos").transform.position, 2);
			showLock = false;
			// Slots 2 and 3 are never locked here, whatever their PlayerPrefs value.
			goRace = true;
		}
		else
		{
			if (currentLap == lap2)
			{
				currentLap = lap3;
				lapNum = 2;
				PlayerPrefs.SetString("levelName", "level3");
				iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car3Pos").transform.position, 2);
				showLock = false;
				goRace = true;
			}
			else
			{
				if (currentLap == lap3)
				{
					currentLap = lap4;
					lapNum = 3;
					PlayerPrefs.SetString("levelName", "level4");
					iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car4Pos").transform.position, 2);
					// For example, with "lap4" still 0 the lock is drawn and racing is disabled;
					// after a purchase sets it to 1, the slot is raceable.
					if (unlockLap4Points == 0)
					{
						showLock = true;
						goRace = false;
					}
					else
					{
						showLock = false;
						goRace = true;
					}
				}
				else
				{
					if (currentLap == lap4)
					{
						currentLap = lap5;
						lapNum = 4;
						PlayerPrefs.SetString("levelName", "level5");
						iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car5Pos").transform.position, 2);
						if (unlockLap5Points == 0)
						{
							showLock = true;
							goRace = false;
						}
						else
						{
							showLock = false;
							goRace = true;
						}
					}
					else
					{
						if (currentLap == lap5)
						{
							currentLap = lap6;
							lapNum = 5;
							PlayerPrefs.SetString("levelName", "level6");
							iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car6Pos").transform.position, 2);
							if (unlockLap6Points == 0)
							{
								showLock = true;
								goRace = false;
							}
							else
							{
								showLock = false;
								goRace = true;
							}
						}
						else
						{
							if (currentLap == lap6)
							{
								currentLap = lap7;
								lapNum = 6;
								PlayerPrefs.SetString("levelName", "level7");
								iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car7Pos").transform.position, 2);
								if (unlockLap7Points == 0)
								{
									showLock = true;
									goRace = false;
								}
								else
								{
									showLock = false;
									goRace = true;
								}
							}
							else
							{
								if (currentLap == lap7)
								{
									currentLap = lap8;
									lapNum = 7;
									PlayerPrefs.SetString("levelName", "level8");
									iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car8Pos").transform.position, 2);
									if (unlockLap8Points == 0)
									{
										showLock = true;
										goRace = false;
									}
									else
									{
										showLock = false;
										goRace = true;
									}
								}
								else
								{
									if (currentLap == lap8)
									{
										currentLap = lap9;
										lapNum = 8;
										PlayerPrefs.SetString("levelName", "level9");
										iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car9Pos").transform.position, 2);
										if (unlockLap9Points == 0)
										{
											showLock = true;
											goRace = false;
										}
										else
										{
											showLock = false;
											goRace = true;
										}
									}
									else
									{
										if (currentLap == lap9)
										{
											currentLap = lap10;
											lapNum = 9;
											PlayerPrefs.SetString("levelName", "level10");
											iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car10Pos").transform.position, 2);
											if (unlockLap10Points == 0)
											{
												showLock = true;
												goRace = false;
											}
											else
											{
												showLock = false;
												goRace = true;
											}
										}
										else
										{
											if (currentLap == lap10)
											{
												// Slot 11 never gets a scene name or a race button,
												// so levelName keeps "level10", but select ignores
												// it because goRace is false.
												currentLap = lap11;
												iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car11Pos").transform.position, 2);
												showLock = false;
												goRace = false;
											}
											else
											{
												if (currentLap == lap11)
												{
													currentLap = lap1;
													lapNum = 0;
													PlayerPrefs.SetString("levelName", "islamabad");
													iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car1Pos").transform.position, 2);
													showLock = false;
													goRace = true;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Mirror of next, stepping backward and wrapping from slot 1 to slot 11, with the same lock
	/// tests for slots 4 to 10.
	/// </summary>
	public virtual void prev()
	{
		if (currentLap == lap11)
		{
			currentLap = lap10;
			lapNum = 10;
			PlayerPrefs.SetString("levelName", "level10");
			iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car10Pos").transform.position, 2);
			if (unlockLap10Points == 0)
			{
				showLock = true;
				goRace = false;
			}
			else
			{
				showLock = false;
				goRace = true;
			}
		}
		else
		{
			if (currentLap == lap10)
			{
				currentLap = lap9;
				lapNum = 8;
				PlayerPrefs.SetString("levelName", "level9");
				iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car9Pos").transform.position, 2);
				if (unlockLap9Points == 0)
				{
					showLock = true;
					goRace = false;
				}
				else
				{
					showLock = false;
					goRace = true;
				}
			}
			else
			{
				if (currentLap == lap9)
				{
					currentLap = lap8;
					lapNum = 7;
					PlayerPrefs.SetString("levelName", "level8");
					iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car8Pos").transform.position, 2);
					if (unlockLap8Points == 0)
					{
						showLock = true;
						goRace = false;
					}
					else
					{
						showLock = false;
						goRace = true;
					}
				}
				else
				{
					if (currentLap == lap8)
					{
						currentLap = lap7;
						lapNum = 6;
						PlayerPrefs.SetString("levelName", "level7");
						iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car7Pos").transform.position, 2);
						if (unlockLap7Points == 0)
						{
							showLock = true;
							goRace = false;
						}
						else
						{
							showLock = false;
							goRace = true;
						}
					}
					else
					{
						if (currentLap == lap7)
						{
							currentLap = lap6;
							lapNum = 5;
							PlayerPrefs.SetString("levelName", "level6");
							iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car6Pos").transform.position, 2);
							if (unlockLap6Points == 0)
							{
								showLock = true;
								goRace = false;
							}
							else
							{
								showLock = false;
								goRace = true;
							}
						}
						else
						{
							if (currentLap == lap6)
							{
								currentLap = lap5;
								lapNum = 4;
								PlayerPrefs.SetString("levelName", "level5");
								iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car5Pos").transform.position, 2);
								if (unlockLap5Points == 0)
								{
									showLock = true;
									goRace = false;
								}
								else
								{
									showLock = false;
									goRace = true;
								}
							}
							else
							{
								if (currentLap == lap5)
								{
									currentLap = lap4;
									lapNum = 3;
									PlayerPrefs.SetString("levelName", "level4");
									iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car4Pos").transform.position, 2);
									if (unlockLap4Points == 0)
									{
										showLock = true;
										goRace = false;
									}
									else
									{
										showLock = false;
										goRace = true;
									}
								}
								else
								{
									// Moving back into slot 3 skips the lock test, as next does
									// for slots 2 and 3.
									if (currentLap == lap4)
									{
										currentLap = lap3;
										lapNum = 2;
										PlayerPrefs.SetString("levelName", "level3");
										iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car3Pos").transform.position, 2);
										showLock = false;
										goRace = true;
									}
									else
									{
										if (currentLap == lap3)
										{
											currentLap = lap2;
											lapNum = 1;
											PlayerPrefs.SetString("levelName", "level2");
											iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car2Pos").transform.position, 2);
											showLock = false;
											goRace = true;
										}
										else
										{
											if (currentLap == lap2)
											{
												currentLap = lap1;
												lapNum = 0;
												PlayerPrefs.SetString("levelName", "islamabad");
												iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car1Pos").transform.position, 2);
												showLock = false;
												goRace = true;
											}
											else
											{
												if (currentLap == lap1)
												{
													currentLap = lap11;
													iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car11Pos").transform.position, 2);
													showLock = false;
													goRace = false;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// A PlayerPrefs "tutorial" value of exactly "show" sends the player to the tutorial scene
	/// instead of the stored level.
	/// </summary>
	public virtual void select()
	{
		if (goRace)
		{
			if (PlayerPrefs.GetString("tutorial") == "show")
			{
				Application.LoadLevel("tutorial");
			}
			else
			{
				Application.LoadLevel(PlayerPrefs.GetString("levelName"));
			}
		}
	}
	
	public virtual void OnGUI()
	{
		GUI.skin = skin;
		// Drawn before the buttons so they render on top of the lock image.
		if (showLock == true)
		{
			GUI.DrawTexture(new Rect(Screen.width / 2 - lockTexture.width / 2, Screen.height / 2 - lockTexture.height / 2, lockTexture.width, lockTexture.height), lockTexture);
		}
		// Right edge, 10 pixels in, with the button's bottom edge on the vertical centre line; the
		// previous button below mirrors it on the left.
		if (GUI.Button(new Rect(Screen.width - nextBtn.width - 10, Screen.height / 2 - nextBtn.height, nextBtn.width, nextBtn.height), nextBtn))
		{
			next();
		}
		if (GUI.Button(new Rect(10, Screen.height / 2 - prevBtn.height, prevBtn.width, prevBtn.height), prevBtn))
		{
			prev();
		}
		// The unlock button exists only while "lap10" is 0; the purchase sets it to 1, so the
		// button then disappears for good.
		if (PlayerPrefs.GetInt("lap10") == 0)
		{
			if (GUI.Button(new Rect(Screen.width / 2 - Screen.width / 2 / 2, Screen.height / 1.5f, Screen.width / 2, Screen.height / 8), string.Empty, unlockStyle))
			{
				// More than 3999 means at least 4000, the same amount dataWindow subtracts.
				if (PlayerPrefs.GetInt("tCoins") > 3999)
				{
					pop = purchasePopup;
				}
				else
				{
					pop = earnPopup;
				}
				// Each click toggles the popup, so a second click closes it.
				if (showPop == true)
				{
					showPop = false;
				}
				else
				{
					showPop = true;
				}
			}
		}
		if (showPop == true)
		{
			windowRect = GUI.Window(0, windowRect, dataWindow, string.Empty);
		}
		if (goRace)
		{
			// Right half of the screen, starting at height divided by 1.24 and one eighth tall; on
			// an 800-pixel-high screen that runs from about y 645 to 745.
			if (GUI.Button(new Rect(Screen.width - Screen.width / 2, Screen.height / 1.24f, Screen.width / 2, Screen.height / 8), string.Empty))
			{
				select();
			}
		}
		// Left half of the same row, and always shown even when racing is disabled.
		if (GUI.Button(new Rect(Screen.width / 2 - Screen.width / 2, Screen.height / 1.24f, Screen.width / 2, Screen.height / 8), string.Empty))
		{
			Application.LoadLevel("player_select");
		}
		if (isEarning == true)
		{
			// Drawn last so it covers the whole screen and every control while earning is in
			// progress, until CurrencyEarned clears isEarning.
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), server);
		}
	}
	
	/// <summary>
	/// Window contents use coordinates relative to the window, so both buttons scale with
	/// windowRect.
	/// </summary>
	public virtual void dataWindow(int windowID)
	{
		GUI.DrawTexture(new Rect(0, 0, windowRect.width, windowRect.height), pop);
		Rect rect = windowRect;
		// The confirm button starts at 60 percent of the window height and is 0.4 of its width;
		// for an 800x600 window it is at x 0, y 360, 320 wide and about 231 tall, and the close
		// button below uses the same size at x 480.
		if (GUI.Button(new Rect(0, rect.height - rect.height / 2.5f, rect.width / 2.5f, rect.height / 2.6f), string.Empty))
		{
			if (pop == purchasePopup)
			{
				// The coin balance was compared with 4000 when the popup was opened, not at this
				// point.
				int coins = PlayerPrefs.GetInt("tCoins");
				int needed = 4000;
				PlayerPrefs.SetInt("tCoins", coins - needed);
				// Setting laps 4 to 10 to 1 unlocks them once LateUpdate reads the values; laps 2
				// and 3 are never locked and are left untouched.
				PlayerPrefs.SetInt("lap4", 1);
				PlayerPrefs.SetInt("lap5", 1);
				PlayerPrefs.SetInt("lap6", 1);
				PlayerPrefs.SetInt("lap7", 1);
				PlayerPrefs.SetInt("lap8", 1);
				PlayerPrefs.SetInt("lap9", 1);
				PlayerPrefs.SetInt("lap10", 1);
				showPop = false;
			}
			else
			{
				if (pop == earnPopup)
				{
					// Shows the full-screen overlay from OnGUI until CurrencyEarned runs.
					isEarning = true;
					showPop = false;
				}
			}
		}
		if (GUI.Button(new Rect(rect.width - rect.width / 2.5f, rect.height - rect.height / 2.5f, rect.width / 2.5f, rect.height / 2.6f), string.Empty))
		{
			showPop = false;
		}
	}
	
	public virtual void CurrencyEarned(string message)
	{
		// Cleared before parsing, so the overlay goes away even if the message is not a number and
		// int.Parse throws, in which case no coins are added and earnedPointsInt keeps its
		// previous value.
		isEarning = false;
		earnedPointsInt = int.Parse(message);
		PlayerPrefs.SetInt("tCoins", PlayerPrefs.GetInt("tCoins") + earnedPointsInt);
	}
}
