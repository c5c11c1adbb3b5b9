/*
 * Holds one AudioSource per game sound and exposes them through the static instance set in Awake,
 * so other scripts call SoundManager.instance.PlayOneShot with a Sounds value. Background tracks
 * start with Play; the rest use PlayOneShot with the source's own clip, so repeated calls layer
 * instead of restarting. CheckMusicStatus turns the main camera's AudioListener on or off from a
 * stored setting, and muteSound sets the mute flag on a subset of the sources.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    /// <summary>
    /// Overwritten by whichever SoundManager wakes last. A caller that reaches it before any Awake
    /// gets null.
    /// </summary>
    public static SoundManager instance;
    public AudioSource BgSound, ButtonSound, BuySound, NECSound, PopUpSound, DashSound, HornSound, LevelCompleteSound, LevelFailSound, TransitionSound, WheelRotateSound, ClapSound, ChungEffect,
        ingameBgSound, ingamePopUpSound, boyScreaming, girlScreaming, boxFall, notificationSound, bugalSound, fireWork, gearShift, collectibleSound,Pain, Oxygen,Hit,StarFish,BulletHit,
        Bullet ,Current,Breathing,MerMan,Typing,Dive;
    public bool isMute;

	// Use this for initialization
	void Awake () 
    {
        // Setting it in Awake makes it available to the Start methods of other scripts loaded with
        // the same scene.
        instance = this;
        
	}
	
    void Start()
    {
    }

	// Update is called once per frame
	void Update () 
    {
      
	}

    public void CheckMusicStatus()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so with no stored setting the listener
        // is disabled. Values other than 0 and 1 leave it unchanged. Camera.main must carry an
        // AudioListener.
        if (PlayerPrefs.GetInt(GameEnums.Music) == 1)
        {
            Camera.main.GetComponent<AudioListener>().enabled = true;
        }
        else if (PlayerPrefs.GetInt(GameEnums.Music) == 0)
        {
            Camera.main.GetComponent<AudioListener>().enabled = false;
            
        }
    }

    /// <summary>
    /// Each member has a case in PlayOneShot; only some have one in muteSound.
    /// </summary>
    public enum Sounds
    {
        BG,
        BUTTON,
        BUY,
        NEC,
        POPUP,
        DASH,
        HORN,
        LCSOUND,
        LFSOUND,
        TRANSITION,
        WHEELROTATE,
        CLAP,
        CHUNG,
        INGAMEBG,
        INGAMEPOPUP,
        BOYSCREAM,
        GIRLSCREAM,
        BOXFALL,
        Notification,
        BUGAL,
        FIREWORK,
        GEARSHIFT,
        COLLECTIBLE,
        PAIN,
        OXYGEN,
        HIT,
        STARFISH,
        BULLETHIT,
        BULLET,
        CURRENT,
        BREATHING,
        MERMAN,
        TYPING,
        DIVE
    }

    public void PlayOneShot(Sounds _sound)
    {
        switch (_sound)
        { 
            case Sounds.BG:
                // BG, BUTTON, BUY, CLAP, INGAMEBG and FIREWORK clear mute before playing, which
                // undoes an earlier muteSound. The other sources keep whatever mute state they
                // have, so NEC, for example, stays silent after being muted.
                BgSound.mute = false;
                // Play restarts the source's assigned clip, so requesting BG while it is already
                // playing starts it over.
                BgSound.Play();
                break;
            case Sounds.BUTTON:
                ButtonSound.mute = false;
                // PlayOneShot adds a new voice on each call without stopping earlier ones.
                ButtonSound.PlayOneShot(ButtonSound.clip);
                break;
            case Sounds.BUY:
                BuySound.mute = false;
                BuySound.PlayOneShot(BuySound.clip);
                break;
            case Sounds.NEC:
                NECSound.PlayOneShot(NECSound.clip);
                break;
            case Sounds.POPUP:
                PopUpSound.PlayOneShot(PopUpSound.clip);
                break;
            case Sounds.DASH:
                DashSound.PlayOneShot(DashSound.clip);
                break;
            case Sounds.HORN:
                HornSound.PlayOneShot(HornSound.clip);
                break;
            case Sounds.LCSOUND:
                LevelCompleteSound.PlayOneShot(LevelCompleteSound.clip);
                break;
            case Sounds.LFSOUND:
                LevelFailSound.PlayOneShot(LevelFailSound.clip);
                break;
            case Sounds.TRANSITION:
                TransitionSound.PlayOneShot(TransitionSound.clip);
                break;
            case Sounds.WHEELROTATE:
                WheelRotateSound.PlayOneShot(WheelRotateSound.clip);
                break;
            case Sounds.CLAP:
                ClapSound.mute = false;
                ClapSound.PlayOneShot(ClapSound.clip);
                break;
            case Sounds.CHUNG:
                ChungEffect.PlayOneShot(ChungEffect.clip);
                break;
            case Sounds.INGAMEBG:
                ingameBgSound.mute = false;
                ingameBgSound.Play();
                break;
            case Sounds.INGAMEPOPUP:
                ingamePopUpSound.PlayOneShot(ingamePopUpSound.clip);
                break;
            case Sounds.BOYSCREAM:
                boyScreaming.PlayOneShot(boyScreaming.clip);
                break;
            case Sounds.GIRLSCREAM:
                girlScreaming.PlayOneShot(girlScreaming.clip);
                break;
            case Sounds.BOXFALL:
                boxFall.PlayOneShot(boxFall.clip);
                break;
            case Sounds.Notification:
                notificationSound.PlayOneShot(notificationSound.clip);
                break;
            case Sounds.BUGAL:
                bugalSound.PlayOneShot(bugalSound.clip);
                break;
            case Sounds.FIREWORK:
                fireWork.mute = false;
                fireWork.PlayOneShot(fireWork.clip);
                break;
            case Sounds.GEARSHIFT:
                gearShift.PlayOneShot(gearShift.clip);
                break;
            case Sounds.COLLECTIBLE:
                collectibleSound.PlayOneShot(collectibleSound.clip);
                break;
            case Sounds.PAIN:
                Pain.PlayOneShot(Pain.clip);
                break;

            case Sounds.OXYGEN:
                // These cases read the clip from their own field but play it through the Pain
                // source, which must be assigned for any of them to sound.
                Pain.PlayOneShot(Oxygen.clip);
                break;
            case Sounds.HIT:
                Pain.PlayOneShot(Hit.clip);
                break;
            case Sounds.STARFISH:
                Pain.PlayOneShot(StarFish.clip);
                break;
            case Sounds.BULLETHIT:
                Pain.PlayOneShot(BulletHit.clip);
                break;
            case Sounds.BULLET:
                Pain.PlayOneShot(Bullet.clip);
                break;
            case Sounds.CURRENT:
                Pain.PlayOneShot(Current.clip);
                break;
            case Sounds.BREATHING:
                Pain.PlayOneShot(Breathing.clip);
                break;
            case Sounds.MERMAN:
                Pain.PlayOneShot(MerMan.clip);
                break;
            case Sounds.TYPING:
                Pain.PlayOneShot(Typing.clip);
                break;
            case Sounds.DIVE:
                Pain.PlayOneShot(Dive.clip);
                break;

        }
    }

    public void muteSound(Sounds _sound)
    {
        // Sounds without a case here, such as PAIN or DIVE, are left untouched.
        switch (_sound)
        {
            case Sounds.BG:
                BgSound.mute = true;
                break;
            case Sounds.BUTTON:
                ButtonSound.mute = true;
                break;
            case Sounds.BUY:
                BuySound.mute = true;
                break;
            case Sounds.NEC:
                NECSound.mute = true;
                break;
            case Sounds.POPUP:
                PopUpSound.mute = true;
                break;
            case Sounds.DASH:
                DashSound.mute = true;
                break;
            case Sounds.HORN:
                HornSound.mute = true;
                break;
            case Sounds.LCSOUND:
                LevelCompleteSound.mute = true;
                break;
            case Sounds.LFSOUND:
                LevelFailSound.mute = true;
                break;
            case Sounds.TRANSITION:
                TransitionSound.mute = true;
                break;
            case Sounds.WHEELROTATE:
                WheelRotateSound.mute = true;
                break;
            case Sounds.CLAP:
                ClapSound.mute = true;
                break;
            case Sounds.CHUNG:
                ChungEffect.mute = true;
                break;
            case Sounds.INGAMEBG:
                ingameBgSound.mute = true;
                break;
            case Sounds.FIREWORK:
                fireWork.mute = true;
                break;
        }
    }
}
