/*
 * Runs the car selection screen, where the player steps through five cars, buys locked ones with
 * saved coins and moves on to level selection. The carDetails texture acts as the position in the
 * cycle. next and prev each compare it against carD1 to carD5, step one place with wrap-around,
 * save the choice under "playerSelect" and tween the "cars" object to that car's marker. They then
 * set the lock state from the ownership flags that LateUpdate re-reads from PlayerPrefs every
 * frame. OnGUI draws the lock overlay and the buy, arrow, select and back buttons, and a purchase
 * writes straight to PlayerPrefs.
 */
using UnityEngine;


public class carSelect : MonoBehaviour
{
    public string activeCarName;
    public GUISkin skin;
    public Texture nextBtn;
    public Texture prevBtn;
    public GUIStyle selectBtn;
    public GUIStyle backBtn;
    public string  carName = "PlayerCar2";
    /// <summary>
    /// Serves as the current car index. next and prev find their place by reference comparison with
    /// carD1 to carD5, so those five must be distinct objects, or the first matching branch always
    /// wins.
    /// </summary>
    Texture carDetails;
    public Texture  carD1;
    public Texture  carD2;
    public Texture  carD3;
    public Texture  carD4;
    public Texture  carD5;
    /// <summary>
    /// Price label textures for cars 2 to 5, shown in the lock overlay as carPriceTx.
    /// </summary>
    public Texture   carU2;
    public Texture   carU3;
    public Texture   carU4;
    public Texture   carU5;
    public int mode = 0;
    public Texture  lockTexture;
    /// <summary>
    /// Ownership flags, where 0 means locked. They come from PlayerPrefs keys "car2" to "car5" in
    /// LateUpdate, so assigning them elsewhere lasts at most one frame.
    /// </summary>
    public int car2;
    public int car3;
    public int car4;
    public int car5;
    public bool  showLock=false;
    public bool goRace=true;
    /// <summary>
    /// carPrice, carPriceTx and currentCar are set only in the locked branches of next and prev.
    /// After moving to an owned car they keep stale values, which is harmless because the buy
    /// button is drawn only while showLock is true.
    /// </summary>
    public int carPrice=0;
    public Texture carPriceTx;
    public string currentCar;
    public Texture  buyCarBtn;
    public bool isEarning = false;
    public int earnedPointsInt;
    public Texture  server;
    
    

    public virtual void  Start()
    {
    
        // The screen always opens on car 1, which has no lock check in either direction. The
        // stored choice is reset to it until the player moves.
        PlayerPrefs.SetString("playerSelect","PlayerCar1");
        carDetails = carD1;
        currentCar = "car1";
        // Placeholder only, because the overlay that shows it stays hidden until a locked car is
        // reached.
        carPriceTx=carU2;
        
        // The race-end scripts set the time scale to 0, and the value persists across scene loads.
        // It is set back to 1 here so the 2-second iTween moves can run.
        Time.timeScale = 1;
        // The detector covers the whole screen. The handler is attached only if create returns an
        // object, so the arrow buttons still work without it.
        UISwipeDetector newSwipe = UISwipeDetector.create (new Rect (0, 0, Screen.width, Screen.height), 1);
        if (newSwipe!=null) {
                newSwipe.onSwipe += detectedSwipe;
        }
        
        Apsalar.SendEvent ("car Select");
    }   

    public virtual void  detectedSwipe (UISwipeDetector sender  ,  SwipeDirection direction)
      
    {
        // A left swipe steps back and a right swipe steps forward. Any other direction is ignored.
        switch (direction) {
        case SwipeDirection.Left:
            prev ();
            break;
        case SwipeDirection.Right:
            next ();
            break;
        }
    }
    public virtual void  LateUpdate()
    {
        
        // A missing key reads as 0, so a car never bought counts as locked. Reading every frame
        // lets a purchase saved in OnGUI reach next and prev by the following frame.
        car2 = PlayerPrefs.GetInt("car2");
        car3 = PlayerPrefs.GetInt("car3");
        car4 = PlayerPrefs.GetInt("car4");
        car5 = PlayerPrefs.GetInt("car5");
        
        
        
        // Escape, which Unity also reports for the Android back button, returns to scene index 0.
        if(Input.GetKeyUp(KeyCode.Escape)) {
            
            Application.LoadLevel(0);
            
                        
        }
    }
    
    public virtual void  CurrencyEarned (string message)
    {
        
        isEarning = false;
        // int.Parse throws on non-numeric text. isEarning is already cleared by then, and tCoins
        // stays unchanged. Example: 500 saved coins and a message of "250" store 750.
        earnedPointsInt = int.Parse(message);
        int tCoins = PlayerPrefs.GetInt("tCoins");
        int newTCoins = tCoins + earnedPointsInt;
        
        PlayerPrefs.SetInt("tCoins",newTCoins);
        
        
    }
    
    
    // GUI
    public virtual void  next()
    {
        
        // Each branch advances exactly one car, and carD5 wraps to carD1. The else-if chain
        // matters, because separate ifs would advance several steps in one call.
        if (carDetails == carD1) {
            carDetails = carD2; 
            PlayerPrefs.SetString("playerSelect","PlayerCar2");
            iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car2Pos").transform.position ,2);
            // Example: with car2 still 0, the price becomes 2000 and the key "car2" is remembered,
            // so that the buy button in OnGUI unlocks this car.
            if (car2 == 0) {
                showLock = true;
                goRace = false;
                carPrice=2000;
                currentCar = "car2";
                carPriceTx = carU2;
            }   else {
                showLock = false;
                goRace = true;
            }
        } else if (carDetails == carD2) {
            carDetails = carD3; 
            
            PlayerPrefs.SetString("playerSelect","PlayerCar3");
            iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car3Pos").transform.position ,2);
            if (car3 == 0) {
                showLock = true;
                goRace = false;
                carPrice=1500;
                currentCar = "car3";
                carPriceTx = carU3;
            }   else {
                showLock = false;
                goRace = true;
            }
        } else if (carDetails == carD3) {
            carDetails = carD4; 
            PlayerPrefs.SetString("playerSelect","PlayerCar4");
            iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car4Pos").transform.position ,2);
            if (car4 == 0) {
                showLock = true;
                goRace = false;
                carPrice=2500;
                currentCar = "car4";
                carPriceTx = carU4;
            }   else {
                showLock = false;
                goRace = true;
            }
        } else if ( carDetails == carD4) {
            carDetails = carD5; 
            PlayerPrefs.SetString("playerSelect","PlayerCar5");
            iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car5Pos").transform.position ,2);
            if (car5 == 0) {
                showLock = true;
                goRace = false;
                carPrice=4000;
                currentCar = "car5";
                carPriceTx = carU5;
            }   else {
                showLock = false;
                goRace = true;
            }
        } else if (carDetails == carD5) {
            // Car 1 needs no ownership check, so locking is always cleared here.
            carDetails = carD1; 
            PlayerPrefs.SetString("playerSelect","PlayerCar1");
            iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car1Pos").transform.position ,2);
            showLock = false;
            goRace = true;
        }

    }
    public virtual void  prev()
    {
        
        
        // Mirrors next in reverse. carD1 wraps to carD5, and each car keeps the same price and key
        // as in next.
        if (carDetails == carD1) {
            carDetails = carD5; 
            PlayerPrefs.SetString("playerSelect","PlayerCar5");
            iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car5Pos").transform.position ,2);
            if (car5 == 0) {
                showLock = true;
                goRace = false;
                carPrice=4000;
                currentCar = "car5";
                carPriceTx = carU5;
            }   else {
                showLock = false;
                goRace = true;
            }
        } else if (carDetails == carD2) {
            carDetails = carD1; 
            PlayerPrefs.SetString("playerSelect","PlayerCar1");
            iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car1Pos").transform.position ,2);
            showLock = false;
            goRace = true;
        } else if (carDetails == carD3) {
            carDetails = carD2; 
            PlayerPrefs.SetString("playerSelect","PlayerCar2");
            iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car2Pos").transform.position ,2);
            if (car2 == 0) {
                showLock = true;
                goRace = false;
                carPrice=2000;
                currentCar = "car2";
                carPriceTx = carU2;
            }   else {
                showLock = false;
                goRace = true;
            }
        } else if (carDetails == carD4) {
            carDetails = carD3; 
            PlayerPrefs.SetString("playerSelect","PlayerCar3");
            iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car3Pos").transform.position ,2);
            if (car3 == 0) {
                showLock = true;
                goRace = false;
                carPrice=1500;
                currentCar = "car3";
                carPriceTx = carU3;
            }   else {
                showLock = false;
                goRace = true;
            }
        } else if (carDetails == carD5) {
            carDetails = carD4; 
            PlayerPrefs.SetString("playerSelect","PlayerCar4");
            iTween.MoveTo(GameObject.Find("cars"), GameObject.Find("car4Pos").transform.position ,2);
            if (car4 == 0) {
                showLock = true;
                goRace = false;
                carPrice=2500;
                currentCar = "car4";
                carPriceTx = carU4;
            }   else {
                showLock = false;
                goRace = true;
            }
        }

    }
    
    
    
    
    
    
    //  Next  Scene
    public virtual void  select()
    {
        // With mode forced to 0 just before the test, a successful select loads "level_select".
        mode=0;
        // goRace is false while a locked car is shown, so the select action does nothing until the
        // car is bought.
        if(goRace)
        {
        if(mode==0)
        {
            Application.LoadLevel("level_select");
        }
        else if (mode==1)
        {
        
            Application.LoadLevel("motoRacingKid");
            
        }        
            else 
            {
            Application.LoadLevel("level_select");
            
            }
            
       }
    }

    /* View GUI */
    public virtual void  OnGUI()
    {
        GUI.skin = skin;
        // The lock overlay has three layers: the price label 400×50 centred slightly above middle,
        // the buy button over the right half of the lower screen, and the lock icon drawn last so
        // it sits on top.
        if (showLock) {
            GUI.DrawTexture(new Rect(Screen.width / 2 - 200, Screen.height / 2 - 150, 400, 50), carPriceTx);
            // Example: 3000 saved coins and a carPrice of 2000 leave 1000 coins. The key in
            // currentCar, such as "car2", is set to 1, and the overlay hides at once.
            if (GUI.Button(new Rect(Screen.width / 2, Screen.height / 1.37f, Screen.width / 2, Screen.height / 8), buyCarBtn)) {
                int tCoins = PlayerPrefs.GetInt("tCoins");
                // With too few coins the click is ignored, and nothing is shown or saved.
                if (tCoins >= carPrice) {
                    int tempcoins = tCoins - carPrice;
                    PlayerPrefs.SetInt("tCoins",tempcoins);
                    PlayerPrefs.SetInt(currentCar,1);
                    showLock = false;
                    goRace = true;
                }
            }
            // The lock icon is centred at its native size. Example: a 200-pixel-wide texture on a
            // 1024-pixel screen starts at x = 412.
            GUI.DrawTexture(new Rect(Screen.width / 2 - lockTexture.width / 2, Screen.height / 2 - (lockTexture.height / 2), lockTexture.width, lockTexture.height), lockTexture);
        }   
        // The next arrow sits 10 pixels from the right edge and the previous arrow 10 pixels from
        // the left, both at half screen height and native texture size.
        if (GUI.Button(new Rect(Screen.width - nextBtn.width - 10, Screen.height / 2, nextBtn.width, nextBtn.height), nextBtn))
            next();
        if (GUI.Button(new Rect(10, Screen.height / 2, prevBtn.width, prevBtn.height), prevBtn))
            prev();
        // The select button exists only while goRace is true, so a locked car shows no way
        // forward.
        if (goRace)
        if (GUI.Button(new Rect(Screen.width / 1.3f, Screen.height / 1.37f, (Screen.width / 5), Screen.height / 8), string.Empty, selectBtn))
            select();
        // The x position uses integer division. Example: a 1280-pixel-wide screen gives 320 − 256
        // = 64, with a button 256 wide placed at 1/1.37 of the height, about 560 on a 768-pixel
        // screen.
        if (GUI.Button(new Rect(((Screen.width / 4) - (Screen.width / 5)), Screen.height / 1.37f, (Screen.width / 5), Screen.height / 8), string.Empty, backBtn)) {
            Application.LoadLevel(0);
            // This needs an object named "Asound" carrying changeSoundWithScene. playSound stays
            // silent unless the saved "audioLis" is 1.
            GameObject.Find("Asound").GetComponent<changeSoundWithScene>().playSound("button");
        }
        // The selected car's detail texture fills the bottom fifth from a fixed x of 350. Example:
        // on a 720-pixel-high screen it starts at y = 576 and is 144 high.
        GUI.DrawTexture(new Rect(350, Screen.height - (Screen.height / 5), Screen.width / 2, Screen.height / 5), carDetails);
        
    
        
    }
}
