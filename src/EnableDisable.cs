/*
 * Drives one element whose role is chosen by panels: menu, game over and shop panels, ability
 * buttons, the level complete panel and a moving spear. OnEnable sets the role up from PlayerPrefs
 * and the shared guimanager instance, Update runs the shop's daily countdown, the ability cooldown
 * fill and the spear's motion, and OnTriggerEnter2D handles the spear's hits. The shop reads a
 * stored dailyorbs time and keeps the rewarded video button off until it passes.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnableDisable : MonoBehaviour
{
    public enum panel
    {
        menu, gameover, shop, dashbtn, invibtn, shieldbtn, shurikenbtn, levelselectionpanel, completepanel, spear
    }
    public panel panels;
    //////
    public GameObject rewardedvideoButton;
    public Text hours, minutes, seconds, availabletext;
    /// <summary>
    /// True while the shop's daily countdown runs.
    /// </summary>
    bool settime;
    public AudioClip spearhit;
    public Image cooldownimage;
    /// <summary>
    /// cooldowntime is the full cooldown from PlayerPrefs and currtime the part left; both are set
    /// only in OnEnable.
    /// </summary>
    float cooldowntime, currtime;
    Button abilitybtn;
    /// <summary>
    /// The spear moves until it hits the Ground layer.
    /// </summary>
    bool keepmoving = true;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Re-checks the countdown each frame; on the frame it runs out the rewarded button follows
        // ad availability.
        if (settime)
        {
            settime = settimer();
            if (!settime)
            {
                rewardedvideoButton.GetComponent<Button>().interactable = Heyzap.HZIncentivizedAd.IsAvailable();
            }
        }
        else if (hours && panels != panel.completepanel)
        {
            // Hides the timer's parent when no countdown runs; the complete panel is left out
            // because it reuses these texts.
            hours.transform.parent.gameObject.SetActive(false);
        }
        if (panels == panel.spear && keepmoving)
        {
            // Up in local space at 30 units per second.
            transform.Translate(Vector2.up * 30 * Time.deltaTime);
        }
        if (panels == panel.dashbtn || panels == panel.invibtn || panels == panel.shieldbtn || panels == panel.shurikenbtn)
        {
            CooldownTimer();
        }
    }
    /// <summary>
    /// The fill shrinks while the button is not interactable: with cooldown 4, after 1 second it is
    /// 3/4 = 0.75. abilitybtn is set in OnEnable, and only ability buttons call this.
    /// </summary>
    void CooldownTimer()
    {
        if (!abilitybtn.interactable)
        {
            currtime -= Time.deltaTime;
            cooldownimage.fillAmount = currtime / cooldowntime;
        }
        else
        {
            cooldownimage.fillAmount = 0;
        }

    }
    public void OnEnable()
    {
        // Skipped until the shared guimanager instance exists.
        if (guimanager.instance)
        {
            int temp = 0;
            switch (panels)
            {
                case panel.menu:
                    guimanager.instance.SetOrbTexts();
                    guimanager.instance.soundbuttons.menusound.UnPause();
                    break;
                case panel.gameover:
                    rewardedvideoButton.SetActive(Heyzap.HZIncentivizedAd.IsAvailable());
                    break;
                case panel.shop:

                    // A future dailyorbs time locks the rewarded button and hands the countdown to
                    // Update.
                    if (!settimer())
                    {
                        rewardedvideoButton.GetComponent<Button>().interactable = Heyzap.HZIncentivizedAd.IsAvailable();
                        settime = false;
                    }
                    else
                    {
                        rewardedvideoButton.GetComponent<Button>().interactable = false;
                        settime = true;

                    }
                    break;
                case panel.dashbtn:
                    abilitybtn = GetComponent<Button>();
                    temp = PlayerPrefs.GetInt("dashcount");
                    availabletext.text = temp.ToString();
                    cooldowntime = currtime = PlayerPrefs.GetFloat("dashcooldown");
                    cooldownimage.fillAmount = 0;
                    // Greyed out when no uses are left, e.g. a missing dashcount reads 0.
                    GetComponent<Image>().color = temp <= 0 ? Color.grey : Color.white;
                    break;
                case panel.invibtn:
                    abilitybtn = GetComponent<Button>();
                    temp = PlayerPrefs.GetInt("invicount");
                    availabletext.text = temp.ToString();
                    cooldowntime = currtime = PlayerPrefs.GetFloat("invicooldown");
                    cooldownimage.fillAmount = 0;
                    GetComponent<Image>().color = temp <= 0 ? Color.grey : Color.white;
                    break;
                case panel.shieldbtn:
                    abilitybtn = GetComponent<Button>();
                    temp = PlayerPrefs.GetInt("shieldcount");
                    availabletext.text = temp.ToString();
                    cooldowntime = currtime = PlayerPrefs.GetFloat("shieldcooldown");
                    cooldownimage.fillAmount = 0;
                    GetComponent<Image>().color = temp <= 0 ? Color.grey : Color.white;
                    break;
                case panel.levelselectionpanel:
                    break;
                case panel.shurikenbtn:
                    abilitybtn = GetComponent<Button>();
                    // The shuriken button has no use count, only a cooldown.
                    cooldowntime = currtime = PlayerPrefs.GetFloat("shurikencooldown");
                    cooldownimage.fillAmount = 0;
                    break;
                case panel.completepanel:
                    // The timer texts are reused to show the world number as xN.
                    seconds.text = minutes.text = hours.text = "x" + LevelManager.worldno.ToString();
                    availabletext.text = "x" + FindObjectOfType<LevelManager>().orbsCollected.ToString();
                    break;

            }
        }
    }
    /// <summary>
    /// Returns true and shows hours, minutes and seconds while the stored dailyorbs time lies
    /// ahead. With no key the time is now, which is not later than now, so it returns false.
    /// TimeSpan.Hours drops whole days, so 25 hours left shows 01.
    /// </summary>
    bool settimer()
    {
        System.DateTime time = PlayerPrefs.HasKey("dailyorbs") ? System.DateTime.Parse(PlayerPrefs.GetString("dailyorbs")) : System.DateTime.Now;
        if (time > System.DateTime.Now)
        {
            hours.transform.parent.gameObject.SetActive(true);
            System.TimeSpan timespan = time.Subtract(System.DateTime.Now);
            hours.text = timespan.Hours.ToString("00");
            minutes.text = timespan.Minutes.ToString("00");
            seconds.text = timespan.Seconds.ToString("00");
            return true;
        }
        return false;

    }
    void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.tag == "Player" && panels == panel.spear)
        {
            PlayerMove player = hit.GetComponentInParent<PlayerMove>();
            if (!player.shield)
            {
                player.Death(false);//death by spear hit
            }
        }
        else if (hit.gameObject.layer == LayerMask.NameToLayer("Ground"))
        {
            // Stuck in the ground: movement stops and the collider turns off so the spear can no
            // longer hit the player.
            keepmoving = false;
            GetComponent<Collider2D>().enabled = false;
            guimanager.instance.OneShotAudioSource.PlayOneShot(spearhit);
        }
    }
}
