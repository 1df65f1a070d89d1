/*
 * Drives the main menu and garage of a driving game. On load it restores saved settings, cash and
 * vehicle tuning from PlayerPrefs into UI sliders and labels. Its public methods are UI callbacks
 * for raising or lowering tuning levels, opening and closing panels, loading scenes and showing
 * rewarded video ads. Each of seven tuning sliders holds a level from 1 to 10; a raise from level
 * n costs n × 999 unless that level was paid for before, then writes the matching physical value
 * and derived ratings back to PlayerPrefs. The in-memory dollar field and the "Dollar" preference
 * are brought back into step after every charge or reward, and panels close by firing an animator
 * "Close" trigger and deactivating 0.9 seconds later through Invoke.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

/// <summary>
/// Start uses every UI reference it touches directly, so each must be assigned in the Inspector
/// before the menu scene runs.
/// </summary>
public class MenuHelper : MonoBehaviour {

	/// <summary>
	/// Panel for choosing a test scene; startTestMode shows it and closeTestMode animates it out
	/// before deactiveTestMode hides it.
	/// </summary>
	public GameObject testSceneSelectionBox;
	public Animator testModeAnimator;

	/// <summary>
	/// Garage panel holding the tuning sliders; openGarage shows it and closeGarageMode animates it
	/// before deactiveGarageMode hides it.
	/// </summary>
	public GameObject garageSettingsBox;
    public Animator garageAnimator;

	/// <summary>
	/// Audio panel, shown by openAudio and hidden by closeAudio after its close animation.
	/// </summary>
	public GameObject audioSettingsBox;
    public Animator audioAnimator;

	/// <summary>
	/// Graphics panel, shown by openGfx and hidden by closeGraphics after its close animation.
	/// </summary>
	public GameObject graphicsSettingsBox;
    public Animator graphicsAnimator;

    /// <summary>
    /// graphicsSlider holds a quality level index; the two audio sliders hold volumes restored from
    /// "Music" and "SFX" in Start.
    /// </summary>
    public Slider graphicsSlider;
    public Slider musicSlider;
    public Slider sfxSlider;

    /// <summary>
    /// These sources receive the stored volumes in Start and live changes from the slider
    /// callbacks; sfxSource is also played on each effects change as an audible preview.
    /// </summary>
    public AudioSource musicSource;
    public AudioSource sfxSource;

    /// <summary>
    /// Copies of the saved graphics, music and effects preferences, read once in Start; later
    /// slider changes write PlayerPrefs directly and do not update these fields.
    /// </summary>
    private int graphicsVal;
    private float musicVal;
    private float sfxVal;

    /// <summary>
    /// Start activates one element of this array chosen at random; the others keep whatever active
    /// state they were given in the scene.
    /// </summary>
    public GameObject[] activeTurret;

    /// <summary>
    /// dollarCount shows the cash balance and levelCount the stored "HighestLevel".
    /// </summary>
    public Text dollarCount;
    public Text levelCount;

    /// <summary>
    /// The three garage tabs; opening any one of them sends the Close trigger to the other two.
    /// </summary>
    public GameObject controlBox;
    public GameObject accelerationBox;
    public GameObject stabilityBox;
    public Animator controlBoxAnime;
    public Animator accelerateBoxAnime;
    public Animator stabilityBoxAnime;

    //Control Values
    float steerHelper = .3f;
    /// <summary>
    /// Together with steerHelper above, each default here equals the level-1 entry of its upgrade
    /// table and is the fallback Start passes to PlayerPrefs when nothing has been saved.
    /// </summary>
    float fullTorqueOverAllWheels = 2500f;
    float downforce = 200f;
    float braketorque = 10000f;
    float sliplimit = .8f;
    float reverseTorque = 500f;
    float tractionControl = 0f;
    float maxSteerAngle = 25f;
    //skill variables
    public Slider torque;
    /// <summary>
    /// Each tuning slider holds a whole level from 1 to 10 and is the state the purchase methods
    /// read and raise; the physical value for that level goes to PlayerPrefs under its own key.
    /// </summary>
    public Slider weightDownForce;
    public Slider slipControl;
    public Slider traction;
    public Slider steering;
    public Slider steeringHelper;
    public Slider brakeTorqueControl;
    /// <summary>
    /// controls shows one of four control-scheme sprites picked by controlsViewSlider; any value
    /// other than 1, 2 or 3 shows control4.
    /// </summary>
    public Image controls;
    public Sprite control1;
    public Sprite control2;
    public Sprite control3;
    public Sprite control4;
    public Slider controlsViewSlider;

    /// <summary>
    /// Per-skill labels in the form "Level n/10".
    /// </summary>
    public Text torqueText;
    public Text downforceText;
    public Text steeringText;
    public Text brakeTorqueText;
    public Text slipText;
    public Text tractionText;
    public Text steerHelperText;

    /// <summary>
    /// Per-skill labels showing the price of the next raise, current level × 999, or empty once the
    /// skill is at level 10.
    /// </summary>
    public Text torqueTextCost;
    public Text downforceTextCost;
    public Text steeringTextCost;
    public Text brakeTorqueTextCost;
    public Text slipTextCost;
    public Text tractionTextCost;
    public Text steerHelperTextCost;

    /// <summary>
    /// Shows the overall upgrade percentage that is also stored under "Upgrade".
    /// </summary>
    public Text upgradeLevel;
    /// <summary>
    /// Cached cash balance. The stored copy is the "Dollar" preference, kept as a string; after
    /// each charge or reward this field is reparsed from it so both agree.
    /// </summary>
    long dollar;

    /// <summary>
    /// Average tuning level as a whole percent: sum of the seven levels × 100 / 70, truncated. All
    /// at level 1 gives 10, all at level 10 gives 100.
    /// </summary>
    int upgradePercent;
    /// <summary>
    /// Shown by saveControlVolume and hidden again by onControlChanged, so it stays visible only
    /// until the scheme slider moves.
    /// </summary>
    public GameObject savedText;

    /// <summary>
    /// Opened by openHelp and closed by closeHelp through its own Animator.
    /// </summary>
    public GameObject helpScreen;
    public GameObject[] hideObjects;

    /// <summary>
    /// Restores menu state in a fixed order: control scheme, graphics and audio, a random turret,
    /// cash and highest level, the eight tuning values, then slider levels, labels, costs and
    /// derived ratings, and finally a possible ad on mobile. The tuning values must be read before
    /// the level lookups below, since those compare the stored floats.
    /// </summary>
    private void Start()
    {
        // The stored scheme defaults to 4; every branch sets the slider to the stored number,
        // while the sprite falls back to control4 for anything other than 1, 2 or 3.
        if(PlayerPrefs.GetInt("Control", 4)==1){
            controls.sprite = control1;
            controlsViewSlider.value = PlayerPrefs.GetInt("Control", 4);
        } else if(PlayerPrefs.GetInt("Control", 4) == 2){
            controls.sprite = control2;
            controlsViewSlider.value = PlayerPrefs.GetInt("Control", 4);
        } else if (PlayerPrefs.GetInt("Control", 4) == 3)
        {
            controls.sprite = control3;
            controlsViewSlider.value = PlayerPrefs.GetInt("Control", 4);
        }
        else
        {
            controls.sprite = control4;
            controlsViewSlider.value = PlayerPrefs.GetInt("Control", 4);
        }
        sfxSource.enabled = true;
        // Defaults are quality level 2 and full volume for both music and effects.
        graphicsVal = PlayerPrefs.GetInt("Graphics", 2);
        musicVal = PlayerPrefs.GetFloat("Music", 1f);
        sfxVal = PlayerPrefs.GetFloat("SFX", 1f);

        // SetQualityLevel takes an index into the project's quality levels, so the stored graphics
        // value is used directly as that index and as the slider position.
        QualitySettings.SetQualityLevel(graphicsVal);
        graphicsSlider.value = graphicsVal;

        musicSlider.value = musicVal;
        sfxSlider.value = sfxVal;

        musicSource.volume = musicVal;
        sfxSource.volume = sfxVal;

        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
        // Length − 1.
        activeTurret[UnityEngine.Random.Range(0, activeTurret.Length)].SetActive(true);

        // The label shows the stored string as is, defaulting to "00000" on a fresh profile, while
        // the numeric balance is parsed with a default of "0"; the stored text must be a plain
        // whole number for long.Parse to succeed.
        dollarCount.text = PlayerPrefs.GetString("Dollar", "00000");
        dollar = long.Parse(PlayerPrefs.GetString("Dollar", "0"));
        // HighestLevel is read as a float with default 1, so a fresh profile shows "Level 1".
        levelCount.text = "Level " + PlayerPrefs.GetFloat("HighestLevel",1);

        //control valus
        steerHelper = PlayerPrefs.GetFloat("steerHelper", steerHelper);
        // Each key falls back to the field's own default, so on a fresh profile every tuning value
        // equals its level-1 table entry.
        fullTorqueOverAllWheels = PlayerPrefs.GetFloat("fullTorqueOverAllWheels", fullTorqueOverAllWheels);
        downforce = PlayerPrefs.GetFloat("downforce", downforce);
        braketorque = PlayerPrefs.GetFloat("braketorque", braketorque);
        sliplimit = PlayerPrefs.GetFloat("sliplimit", sliplimit);
        reverseTorque = PlayerPrefs.GetFloat("reverseTorque", reverseTorque);
        tractionControl = PlayerPrefs.GetFloat("tractionControl", tractionControl);
        maxSteerAngle = PlayerPrefs.GetFloat("maxSteerAngle", maxSteerAngle);

        //steering lvl update
        if (steerHelper == .3f) { steeringHelper.value = 1f; } else if (steerHelper == .325f) { steeringHelper.value = 2f; }
        else if (steerHelper == .35f) { steeringHelper.value = 3f; } else if (steerHelper == .375f) { steeringHelper.value = 4f; }
        else if (steerHelper == .4f) { steeringHelper.value = 5f; } else if (steerHelper == .425f) { steeringHelper.value = 6f; }
        else if (steerHelper == .45f) { steeringHelper.value = 7f; } else if (steerHelper == .475f) { steeringHelper.value = 8f; }
        else if (steerHelper == .5f) { steeringHelper.value = 9f; } else if (steerHelper == .525f) { steeringHelper.value = 10f; }

        //torque lvl update
        if (fullTorqueOverAllWheels == 2500f) { torque.value = 1f; } else if (fullTorqueOverAllWheels == 2800f) { torque.value = 2f; }
        else if (fullTorqueOverAllWheels == 2900f) { torque.value = 3f; } else if (fullTorqueOverAllWheels == 3000f) { torque.value = 4f; }
        else if (fullTorqueOverAllWheels == 3300f) { torque.value = 5f; } else if (fullTorqueOverAllWheels == 3600f) { torque.value = 6f; }
        else if (fullTorqueOverAllWheels == 3900f) { torque.value = 7f; } else if (fullTorqueOverAllWheels == 4000f) { torque.value = 8f; }
        else if (fullTorqueOverAllWheels == 4200f) { torque.value = 9f; } else if (fullTorqueOverAllWheels == 5000f) { torque.value = 10f; }

        //downforce lvl update
        if (downforce == 200f) { weightDownForce.value = 1f; } else if (downforce == 225f) { weightDownForce.value = 2f; } else if (downforce == 250f) { weightDownForce.value = 3f; }
        else if (downforce == 275f) { weightDownForce.value = 4f; } else if (downforce == 300f) { weightDownForce.value = 5f; }
        else if (downforce == 325f) { weightDownForce.value = 6f; } else if (downforce == 350f) { weightDownForce.value = 7f; }
        else if (downforce == 400f) { weightDownForce.value = 8f; } else if (downforce == 500f) { weightDownForce.value = 9f; }
        else if (downforce == 700f) { weightDownForce.value = 10f; }

        //slipsetting lvl update
        if (sliplimit == .8f) { slipControl.value = 1f; } else if (sliplimit == .7f) { slipControl.value = 2f; } else if (sliplimit == .6f) { slipControl.value = 3f; }
        else if (sliplimit == .5f) { slipControl.value = 4f; } else if (sliplimit == .4f) { slipControl.value = 5f; } else if (sliplimit == .35f) { slipControl.value = 6f; }
        else if (sliplimit == .3f) { slipControl.value = 7f; } else if (sliplimit == .25f) { slipControl.value = 8f; } else if (sliplimit == .2f) { slipControl.value = 9f; }
        else if (sliplimit == .1f) { slipControl.value = 10f; }

        //traction setting lvl update
        if (tractionControl == 0f) { traction.value = 1f; } else if (tractionControl == 0.1f) { traction.value = 2f; } else if (tractionControl == .2f) { traction.value = 3f; }
        else if (tractionControl == .3f) { traction.value = 4f; } else if (tractionControl == .4f) { traction.value = 5f; } else if (tractionControl == .5f) { traction.value = 6f; }
        else if (tractionControl == .6f) { traction.value = 7f; } else if (tractionControl == .7f) { traction.value = 8f; } else if (tractionControl == .8f) { traction.value = 9f; }
        else if (tractionControl == 1f) { traction.value = 10f; }

        //maxAngle lvl update
        if (maxSteerAngle == 25f) { steering.value = 1f; } else if (maxSteerAngle == 30f) { steering.value = 2f; } else if (maxSteerAngle == 35f) { steering.value = 3f; }
        else if (maxSteerAngle == 40f) { steering.value = 4f; } else if (maxSteerAngle == 45f) { steering.value = 5f; } else if (maxSteerAngle == 50f) { steering.value = 6f; }
        else if (maxSteerAngle == 55f) { steering.value = 7f; } else if (maxSteerAngle == 60f) { steering.value = 8f; } else if (maxSteerAngle == 65f) { steering.value = 9f; }
        else if (maxSteerAngle == 70f) { steering.value = 10f; }

        //brake torque lvl update
        if (braketorque == 10000f) { brakeTorqueControl.value = 1f; } else if (braketorque == 11000f) { brakeTorqueControl.value = 2f; }
        else if (braketorque == 12000f) { brakeTorqueControl.value = 3f; } else if (braketorque == 12500f) { brakeTorqueControl.value = 4f; }
        else if (braketorque == 13000f) { brakeTorqueControl.value = 5f; } else if (braketorque == 13500f) { brakeTorqueControl.value = 6f; }
        else if (braketorque == 14000f) { brakeTorqueControl.value = 7f; } else if (braketorque == 14500f) { brakeTorqueControl.value = 8f; }
        else if (braketorque == 15000f) { brakeTorqueControl.value = 9f; } else if (braketorque == 30000f) { brakeTorqueControl.value = 10f; }

        // The lookups above map each stored float back to its slider level by exact equality
        // against the same tables the purchase methods write; for instance a stored braketorque of
        // 12500 selects level 4. A stored value matching no entry leaves that slider at whatever
        // value it already had. These labels are built from the resulting levels.
        brakeTorqueText.text = "Level" + brakeTorqueControl.value + "/10";
        torqueText.text = "Level" + torque.value + "/10";
        steeringText.text = "Level" + steering.value + "/10";
        tractionText.text = "Level" + traction.value + "/10";
        downforceText.text = "Level" + weightDownForce.value + "/10";
        slipText.text = "Level" + slipControl.value + "/10";
        steerHelperText.text = "Level" + steeringHelper.value + "/10";

        // Levels summing to 12 give 1200 / 70 = 17.14, stored and shown as 17.
        upgradePercent = (int)((brakeTorqueControl.value + torque.value + steering.value + traction.value + weightDownForce.value + slipControl.value + steeringHelper.value) * 100f/70f);
        PlayerPrefs.SetInt("Upgrade", upgradePercent);
        upgradeLevel.text = "Upgrade " + upgradePercent+"%";


        // Two ratings from 0.1 to 1.0: accel averages the torque, brake and traction levels over
        // their maximum of 30, and the slip rating averages downforce, slip, steer helper and
        // steering over 40. Torque 4, brake 2 and traction 3 give accel 9 / 30 = 0.3.
        float accel = (torque.value + brakeTorqueControl.value + traction.value) / 30f;
        PlayerPrefs.SetFloat("Accel", accel);
        float slipControlVal = (weightDownForce.value + slipControl.value + steeringHelper.value + steering.value) / 40f;
        PlayerPrefs.SetFloat("SlipControl", slipControlVal);
   

        //Upgrade Value
        if (brakeTorqueControl.value != 10) { brakeTorqueTextCost.text = "$" + brakeTorqueControl.value * 999; }else { brakeTorqueTextCost.text = string.Empty; }
        // The next raise from level n costs n × 999, so a skill at level 3 shows 2997; a skill
        // already at level 10 shows no price.
        if (torque.value != 10) { torqueTextCost.text = "$" + torque.value * 999; }else { torqueTextCost.text = string.Empty; }
        if (steering.value != 10) { steeringTextCost.text = "$ " + steering.value * 999; }else { steeringTextCost.text = string.Empty; }
        if (traction.value != 10) { tractionTextCost.text = "$ " + traction.value * 999; }else { tractionTextCost.text = string.Empty; }
        if (weightDownForce.value != 10) { downforceTextCost.text = "$ " + weightDownForce.value * 999; }else { downforceTextCost.text = string.Empty; }
        if (slipControl.value != 10) { slipTextCost.text = "$ " + slipControl.value * 999; }else { slipTextCost.text = string.Empty; }
        if (steeringHelper.value != 10) {steerHelperTextCost.text = "$ " + steeringHelper.value * 999; }else { steerHelperTextCost.text = string.Empty; } 

        // In Start, ads are considered only on Android and iPhone players. The first Start on a
        // device just sets GameStarted to 1; each later Start shows a rewarded video if the
        // placement is ready.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Same callback as onWatchVideo, so an ad shown here pays the same reward when watched
            // to the end.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            if (PlayerPrefs.GetInt("GameStarted") == 0)
            {
                PlayerPrefs.SetInt("GameStarted", 1);
            }
            else
            {
                if (Advertisement.IsReady("rewardedVideo"))
                {
                    Advertisement.Show("rewardedVideo", options);
                }
            }
        }
    }

    /// <summary>
    /// Button handler routing the brake slider and its labels into onBrakeTorqueUpdate; the other
    /// Buy and Lower handlers follow the same pattern for their own skill.
    /// </summary>
    public void onBrakeTorqueBuy() {
        onBrakeTorqueUpdate(brakeTorqueControl, brakeTorqueText, brakeTorqueTextCost);
    }

    /// <summary>
    /// Raises a skill by one level: levels above 9 return at once, so 10 is the cap. It then
    /// charges if needed, moves the slider, refreshes labels and ratings, and writes the value for
    /// the new level under "braketorque". The paid-level and value keys are fixed, so obj must be
    /// the brake slider.
    /// </summary>
    public void onBrakeTorqueUpdate(Slider obj, Text textChange,Text costChange)
    {
        // Slider values are floats; the cast truncates to the whole level.
        int temp = (int)obj.value;

        if(temp > 9) {
            return;
        }

        // A charge is only made, and the level recorded under "braketorqueValue" as paid, when the
        // current level is above the highest level paid before. A level paid before (and lowered
        // since) rises again without a charge.
        if ((int)obj.value > PlayerPrefs.GetInt("braketorqueValue", 0))
        {
            // A raise from level n costs n × 999: at level 1 with 1500 in hand, 999 is paid and
            // 501 remains. The new balance is written as a string, then reparsed so the field and
            // the stored text agree.
            if (temp * 999 <= dollar){
                // The recorded level is the one paid from, not the new one; after the raise the
                // slider sits one above this record, so the following raise is charged again.
                PlayerPrefs.SetInt("braketorqueValue", (int)obj.value);
                PlayerPrefs.SetString("Dollar", (dollar - temp * 999) + "");

                dollar = long.Parse(PlayerPrefs.GetString("Dollar", "0"));
                dollarCount.text = PlayerPrefs.GetString("Dollar", "0");
            }else{
                // Not enough cash: the error box opens and the slider, labels and prefs stay as
                // they were.
                errorBox.SetActive(true);
                return;
            }
        }

        // The level moves only after any needed charge has gone through.
        temp += 1;
        obj.value = temp;
        textChange.text = "Level" + temp + "/10";

        // The cost label now shows the price of the next raise, or nothing at the cap.
        if (temp == 10){
            costChange.text = string.Empty;
        }else {
            costChange.text = "$ " + temp * 999 + "";
        }

        // The slider already holds the new level, so the ratings below count it.
        upgradePercent = (int)((brakeTorqueControl.value + torque.value + steering.value + traction.value + weightDownForce.value + slipControl.value + steeringHelper.value) * 100f / 70f);
        PlayerPrefs.SetInt("Upgrade", upgradePercent);
        upgradeLevel.text = "Upgrade " + upgradePercent + "%";

        float accel = (torque.value + brakeTorqueControl.value + traction.value) / 30f;
        PlayerPrefs.SetFloat("Accel", accel);
        float slipControlVal = (weightDownForce.value + slipControl.value + steeringHelper.value + steering.value) / 40f;
        PlayerPrefs.SetFloat("SlipControl", slipControlVal);

        // Level-to-value table for brake torque, mirrored by the lookup in Start; an entry changed
        // here needs the same change there, or a saved value stops mapping back to its level. Each
        // branch also reassigns the level the slider already holds.
        if (temp == 1) {
            PlayerPrefs.SetFloat("braketorque", 10000f);
            obj.value = 1;
        }
        else if (temp == 2) {
            PlayerPrefs.SetFloat("braketorque", 11000f);
            obj.value = 2;
        }
        else if (temp == 3) {
            PlayerPrefs.SetFloat("braketorque", 12000f);
            obj.value = 3;
        }
        else if (temp == 4) {
            PlayerPrefs.SetFloat("braketorque", 12500f);
            obj.value = 4;
        }
        else if (temp == 5) {
            PlayerPrefs.SetFloat("braketorque", 13000f);
            obj.value = 5;
        }
        else if (temp == 6) {
            PlayerPrefs.SetFloat("braketorque", 13500f);
            obj.value = 6;
        }
        else if (temp == 7) {
            PlayerPrefs.SetFloat("braketorque", 14000f);
            obj.value = 7;
        }
        else if (temp == 8) {
            PlayerPrefs.SetFloat("braketorque", 14500f);
            obj.value = 8;
        }
        else if (temp == 9) {
            PlayerPrefs.SetFloat("braketorque", 15000f);
            obj.value = 9;
        }
        else if (temp == 10) {
            PlayerPrefs.SetFloat("braketorque", 30000f);
            obj.value = 10;
        }
    }

    /// <summary>
    /// Buttons for raising and lowering the steer helper skill.
    /// </summary>
    public void onSteerHelperBuy() {
        onSteerHelperUpdate(steeringHelper, steerHelperText, steerHelperTextCost);
    }

    public void onSteerHelperLower() {
        onSteerHelperDowngrade(steeringHelper, steerHelperText, steerHelperTextCost);
    }

    /// <summary>
    /// Lowers a skill by one level without refunding cash or touching "steerHelperValue", so
    /// raising it back up to that record costs nothing. Nothing changes at level 1. The value for
    /// the new level is then written under "steerHelper".
    /// </summary>
    public void onSteerHelperDowngrade(Slider obj, Text textChange, Text costChange){
        int temp = (int)obj.value;

        if (temp > 1) {
            temp -= 1;
            obj.value = temp;
            textChange.text = "Level" + temp + "/10";
			if (temp == 10) {
                costChange.text = string.Empty;
            }
            else {
                costChange.text = "$ " + temp * 999 + "";
            }
            // Ratings are recomputed from the lowered slider, so the percent and both derived
            // ratings fall with it.
            upgradePercent = (int)((brakeTorqueControl.value + torque.value + steering.value + traction.value + weightDownForce.value + slipControl.value + steeringHelper.value) * 100f / 70f);
            PlayerPrefs.SetInt("Upgrade", upgradePercent);
            upgradeLevel.text = "Upgrade " + upgradePercent + "%";

            float accel = (torque.value + brakeTorqueControl.value + traction.value) / 30f;
            PlayerPrefs.SetFloat("Accel", accel);
            float slipControlVal = (weightDownForce.value + slipControl.value + steeringHelper.value + steering.value) / 40f;
            PlayerPrefs.SetFloat("SlipControl", slipControlVal);
        }
        else {
            return;
        }


        // Same level table as onSteerHelperUpdate and the steerHelper lookup in Start; all three
        // must agree.
        if (temp == 1) {
            PlayerPrefs.SetFloat("steerHelper", 0.3f);
            obj.value = 1;
        }
        else if (temp == 2) {
            PlayerPrefs.SetFloat("steerHelper", 0.325f);
            obj.value = 2;
        }
        else if (temp == 3) {
            PlayerPrefs.SetFloat("steerHelper", 0.35f);
            obj.value = 3;
        }
        else if (temp == 4) {
            PlayerPrefs.SetFloat("steerHelper", 0.375f);
            obj.value = 4;
        }
        else if (temp == 5) {
            PlayerPrefs.SetFloat("steerHelper", 0.4f);
            obj.value = 5;
        }
        else if (temp == 6) {
            PlayerPrefs.SetFloat("steerHelper", 0.425f);
            obj.value = 6;
        }
        else if (temp == 7) {
            PlayerPrefs.SetFloat("steerHelper", 0.45f);
            obj.value = 7;
        }
        else if (temp == 8) {
            PlayerPrefs.SetFloat("steerHelper", 0.475f);
            obj.value = 8;
        }
        else if (temp == 9) {
            PlayerPrefs.SetFloat("steerHelper", 0.5f);
            obj.value = 9;
        }
        else if (temp == 10) {
            PlayerPrefs.SetFloat("steerHelper", 0.525f);
            obj.value = 10;
        }
	}

    /// <summary>
    /// Raises the steer helper level with the same cap, charge and paid-level rules as
    /// onBrakeTorqueUpdate, using "steerHelperValue" for paid levels and "steerHelper" for the
    /// value.
    /// </summary>
    public void onSteerHelperUpdate(Slider obj, Text textChange, Text costChange) {
        int temp = (int)obj.value;

        if (temp > 9) {
            return ;
        }

        // Paid raises from levels 1, 2 and 3 leave the record at 3 and the slider at 4; after
        // lowering to 3, the next raise is free because 3 is not above 3, and the one after costs
        // 4 × 999 = 3996 and records 4.
        if ((int)obj.value > PlayerPrefs.GetInt("steerHelperValue", 0)){
            if (temp * 999 <= dollar){
                PlayerPrefs.SetInt("steerHelperValue", (int)obj.value);
                PlayerPrefs.SetString("Dollar", (dollar - temp * 999) + "");

                dollar = long.Parse(PlayerPrefs.GetString("Dollar", "0"));

                dollarCount.text = PlayerPrefs.GetString("Dollar", "0");
            }else{
                
                // Not enough cash: the error box opens and nothing else changes.
                errorBox.SetActive(true);
                return;
            }
        }

        temp += 1;
        obj.value = temp;
        textChange.text = "Level" + temp + "/10";

        if (temp == 10){
            costChange.text = string.Empty;
        } else {
            costChange.text = "$ " + temp * 999 + "";
        }

        upgradePercent = (int)((brakeTorqueControl.value + torque.value + steering.value + traction.value + weightDownForce.value + slipControl.value + steeringHelper.value) * 100f / 70f);
        PlayerPrefs.SetInt("Upgrade", upgradePercent);
        upgradeLevel.text = "Upgrade " + upgradePercent + "%";

        float accel = (torque.value + brakeTorqueControl.value + traction.value) / 30f;
        PlayerPrefs.SetFloat("Accel", accel);
        float slipControlVal = (weightDownForce.value + slipControl.value + steeringHelper.value + steering.value) / 40f;
        PlayerPrefs.SetFloat("SlipControl", slipControlVal);

        if (temp == 1){
            PlayerPrefs.SetFloat("steerHelper", 0.3f);
            obj.value = 1;
        }else if (temp == 2){
            PlayerPrefs.SetFloat("steerHelper", 0.325f);
            obj.value = 2;
        }else if (temp == 3){
            PlayerPrefs.SetFloat("steerHelper", 0.35f);
            obj.value = 3;
        }else if (temp == 4){
            PlayerPrefs.SetFloat("steerHelper", 0.375f);
            obj.value = 4;
        }else if (temp == 5){
            PlayerPrefs.SetFloat("steerHelper", 0.4f);
            obj.value = 5;
        }else if (temp == 6){
            PlayerPrefs.SetFloat("steerHelper", 0.425f);
            obj.value = 6;
        }else if (temp == 7){
            PlayerPrefs.SetFloat("steerHelper", 0.45f);
            obj.value = 7;
        }else if (temp == 8){
            PlayerPrefs.SetFloat("steerHelper", 0.475f);
            obj.value = 8;
        }else if (temp == 9){
            PlayerPrefs.SetFloat("steerHelper", 0.5f);
            obj.value = 9;
        }else if (temp == 10){
            PlayerPrefs.SetFloat("steerHelper", 0.525f);
            obj.value = 10;
        }
    }

    /// <summary>
    /// Button handler for the torque skill.
    /// </summary>
    public void onTorqueBuy() {
        onTorqueUpdate(torque, torqueText, torqueTextCost);
    }

    /// <summary>
    /// Same flow as onBrakeTorqueUpdate, keyed on "fullTorqueOverAllWheelsValue" for paid levels
    /// and "fullTorqueOverAllWheels" for the value.
    /// </summary>
    public void onTorqueUpdate(Slider obj, Text textChange, Text costChange) {
        int temp = (int)obj.value;

        if (temp > 9) {
            return;
        }


        if ((int)obj.value > PlayerPrefs.GetInt("fullTorqueOverAllWheelsValue", 0)){
            if (temp * 999 <= dollar){
                PlayerPrefs.SetInt("fullTorqueOverAllWheelsValue", (int)obj.value);
                PlayerPrefs.SetString("Dollar", (dollar - temp * 999) + "");

                dollar = long.Parse(PlayerPrefs.GetString("Dollar", "0"));

                dollarCount.text = PlayerPrefs.GetString("Dollar", "0");
            }else{
                errorBox.SetActive(true);
                return;
            }
        }

        temp += 1;
        obj.value = temp;
        textChange.text = "Level" + temp + "/10";

        if (temp == 10){
            costChange.text = string.Empty;
        } else {
            costChange.text = "$ " + temp * 999 + "";
        }
        upgradePercent = (int)((brakeTorqueControl.value + torque.value + steering.value + traction.value + weightDownForce.value + slipControl.value + steeringHelper.value) * 100f / 70f);
        PlayerPrefs.SetInt("Upgrade", upgradePercent);
        upgradeLevel.text = "Upgrade " + upgradePercent + "%";

        float accel = (torque.value + brakeTorqueControl.value + traction.value) / 30f;
        PlayerPrefs.SetFloat("Accel", accel);
        float slipControlVal = (weightDownForce.value + slipControl.value + steeringHelper.value + steering.value) / 40f;
        PlayerPrefs.SetFloat("SlipControl", slipControlVal);

        // Torque steps are uneven, from +100 between some levels to +800 from level 9 to 10;
        // Start's lookup uses the same numbers.
        if (temp == 1){
            PlayerPrefs.SetFloat("fullTorqueOverAllWheels", 2500f);
            obj.value = 1;
        }else if (temp == 2){
            PlayerPrefs.SetFloat("fullTorqueOverAllWheels", 2800f);
            obj.value = 2;
        }else if (temp == 3){
            PlayerPrefs.SetFloat("fullTorqueOverAllWheels", 2900f);
            obj.value = 3;
        }else if (temp == 4){
            PlayerPrefs.SetFloat("fullTorqueOverAllWheels", 3000f);
            obj.value = 4;
        }else if (temp == 5){
            PlayerPrefs.SetFloat("fullTorqueOverAllWheels", 3300f);
            obj.value = 5;
        }else if (temp == 6){
            PlayerPrefs.SetFloat("fullTorqueOverAllWheels", 3600f);
            obj.value = 6;
        }else if (temp == 7){
            PlayerPrefs.SetFloat("fullTorqueOverAllWheels", 3900f);
            obj.value = 7;
        }else if (temp == 8){
            PlayerPrefs.SetFloat("fullTorqueOverAllWheels", 4000f);
            obj.value = 8;
        }else if (temp == 9){
            PlayerPrefs.SetFloat("fullTorqueOverAllWheels", 4200f);
            obj.value = 9;
        }else if (temp == 10){
            PlayerPrefs.SetFloat("fullTorqueOverAllWheels", 5000f);
            obj.value = 10;
        }
    }

        /// <summary>
        /// Buttons for raising and lowering the slip skill.
        /// </summary>
        public void onSlipBuy() {
            onSlipUpdate(slipControl, slipText, slipTextCost);
    }

        public void onSlipLower() {
            onSlipDowngrade(slipControl, slipText, slipTextCost);
    }

    /// <summary>
    /// Lowers the slip level. The slider is updated before the ratings are recomputed, so they
    /// reflect the new level.
    /// </summary>
    public void onSlipDowngrade(Slider obj, Text textChange, Text costChange) {
        int temp = (int)obj.value;

        // Level 1 is the floor; as with the steer helper, lowering returns no cash and keeps
        // "sliplimitValue".
        if (temp > 1) {
            temp -= 1;
            obj.value = temp;
            textChange.text = "Level" + temp + "/10";
			if (temp == 10) {
                costChange.text = string.Empty;
            }
            else {
                costChange.text = "$ " + temp * 999 + "";
            }
            upgradePercent = (int)((brakeTorqueControl.value + torque.value + steering.value + traction.value + weightDownForce.value + slipControl.value + steeringHelper.value) * 100f / 70f);
            PlayerPrefs.SetInt("Upgrade", upgradePercent);
            upgradeLevel.text = "Upgrade " + upgradePercent + "%";

            float accel = (torque.value + brakeTorqueControl.value + traction.value) / 30f;
            PlayerPrefs.SetFloat("Accel", accel);
            float slipControlVal = (weightDownForce.value + slipControl.value + steeringHelper.value + steering.value) / 40f;
            PlayerPrefs.SetFloat("SlipControl", slipControlVal);
        }
        else {
            return;
        }
        // The slip limit falls as the level rises, from 0.8 at level 1 to 0.1 at level 10, so
        // higher levels store smaller values.
        if (temp == 1){
            PlayerPrefs.SetFloat("sliplimit", .8f);
            obj.value = 1;
        }else if (temp == 2){
            PlayerPrefs.SetFloat("sliplimit", .7f);
            obj.value = 2;
        }else if (temp == 3){
            PlayerPrefs.SetFloat("sliplimit", .6f);
            obj.value = 3;
        }else if (temp == 4){
            PlayerPrefs.SetFloat("sliplimit", .5f);
            obj.value = 4;
        }else if (temp == 5){
            PlayerPrefs.SetFloat("sliplimit", .4f);
            obj.value = 5;
        }else if (temp == 6){
            PlayerPrefs.SetFloat("sliplimit", .35f);
            obj.value = 6;
        }else if (temp == 7){
            PlayerPrefs.SetFloat("sliplimit", .3f);
            obj.value = 7;
        }else if (temp == 8){
            PlayerPrefs.SetFloat("sliplimit", .25f);
            obj.value = 8;
        }else if (temp == 9){
            PlayerPrefs.SetFloat("sliplimit", .2f);
            obj.value = 9;
        }else if (temp == 10){
            PlayerPrefs.SetFloat("sliplimit", .1f);
            obj.value = 10;
        }
    }

    /// <summary>
    /// Raises the slip skill under the shared charge rules, using "sliplimitValue" for paid levels
    /// and "sliplimit" for the value.
    /// </summary>
    public void onSlipUpdate(Slider obj, Text textChange, Text costChange) {
        int temp = (int)obj.value;

        if (temp > 9){
            return;
        }

        if ((int)obj.value > PlayerPrefs.GetInt("sliplimitValue", 0)){
            if (temp * 999 <= dollar){
                PlayerPrefs.SetInt("sliplimitValue", (int)obj.value);
                PlayerPrefs.SetString("Dollar", (dollar - temp * 999) + "");

                dollar = long.Parse(PlayerPrefs.GetString("Dollar", "0"));

                dollarCount.text = PlayerPrefs.GetString("Dollar", "0");
            }else{
                errorBox.SetActive(true);
                return;
            }
        }

        temp += 1;
        obj.value = temp;
        textChange.text = "Level" + temp + "/10";

        if (temp == 10){
            costChange.text = string.Empty;
        } else {
            costChange.text = "$ " + temp * 999 + "";
        }
        upgradePercent = (int)((brakeTorqueControl.value + torque.value + steering.value + traction.value + weightDownForce.value + slipControl.value + steeringHelper.value) * 100f / 70f);
        PlayerPrefs.SetInt("Upgrade", upgradePercent);
        upgradeLevel.text = "Upgrade " + upgradePercent + "%";

        float accel = (torque.value + brakeTorqueControl.value + traction.value) / 30f;
        PlayerPrefs.SetFloat("Accel", accel);
        float slipControlVal = (weightDownForce.value + slipControl.value + steeringHelper.value + steering.value) / 40f;
        PlayerPrefs.SetFloat("SlipControl", slipControlVal);

        if (temp == 1){
            PlayerPrefs.SetFloat("sliplimit", .8f);
            obj.value = 1;
        }else if (temp == 2){
            PlayerPrefs.SetFloat("sliplimit", .7f);
            obj.value = 2;
        }else if (temp == 3){
            PlayerPrefs.SetFloat("sliplimit", .6f);
            obj.value = 3;
        }else if (temp == 4){
            PlayerPrefs.SetFloat("sliplimit", .5f);
            obj.value = 4;
        }else if (temp == 5){
            PlayerPrefs.SetFloat("sliplimit", .4f);
            obj.value = 5;
        }else if (temp == 6){
            PlayerPrefs.SetFloat("sliplimit", .35f);
            obj.value = 6;
        }else if (temp == 7){
            PlayerPrefs.SetFloat("sliplimit", .3f);
            obj.value = 7;
        }else if (temp == 8){
            PlayerPrefs.SetFloat("sliplimit", .25f);
            obj.value = 8;
        }else if (temp == 9){
            PlayerPrefs.SetFloat("sliplimit", .2f);
            obj.value = 9;
        }else if (temp == 10){
            PlayerPrefs.SetFloat("sliplimit", .1f);
            obj.value = 10;
        }
    }

    /// <summary>
    /// Button handler for the downforce skill.
    /// </summary>
    public void onDownForceBuy() {
        onDownForceUpdate(weightDownForce, downforceText, downforceTextCost);
    }

    /// <summary>
    /// Raises the downforce skill under the shared charge rules, using "downforceValue" and
    /// "downforce".
    /// </summary>
    public void onDownForceUpdate(Slider obj, Text textChange, Text costChange) {
        int temp = (int)obj.value;

        if (temp > 9) {
            return;
        }

        if ((int)obj.value > PlayerPrefs.GetInt("downforceValue", 0)){

            if (temp * 999 <= dollar){
                PlayerPrefs.SetInt("downforceValue", (int)obj.value);
                PlayerPrefs.SetString("Dollar", (dollar - temp * 999) + "");

                dollar = long.Parse(PlayerPrefs.GetString("Dollar", "0"));

                dollarCount.text = PlayerPrefs.GetString("Dollar", "0");
            }else{
                errorBox.SetActive(true);
                return;
            }
        }

        temp += 1;
        obj.value = temp;
        textChange.text = "Level" + temp + "/10";

        if (temp == 10){
            costChange.text = string.Empty;
        } else {
            costChange.text = "$ " + temp * 999 + "";
        }

        upgradePercent = (int)((brakeTorqueControl.value + torque.value + steering.value + traction.value + weightDownForce.value + slipControl.value + steeringHelper.value) * 100f / 70f);
        PlayerPrefs.SetInt("Upgrade", upgradePercent);
        upgradeLevel.text = "Upgrade " + upgradePercent + "%";

        float accel = (torque.value + brakeTorqueControl.value + traction.value) / 30f;
        PlayerPrefs.SetFloat("Accel", accel);
        float slipControlVal = (weightDownForce.value + slipControl.value + steeringHelper.value + steering.value) / 40f;
        PlayerPrefs.SetFloat("SlipControl", slipControlVal);

        // Downforce grows by 25 per level up to 350 at level 7, then jumps to 400, 500 and 700.
        if (temp == 1){
            PlayerPrefs.SetFloat("downforce", 200f);
            obj.value = 1;
        }else if (temp == 2){
            PlayerPrefs.SetFloat("downforce", 225f);
            obj.value = 2;
        }else if (temp == 3){
            PlayerPrefs.SetFloat("downforce", 250f);
            obj.value = 3;
        }else if (temp == 4){
            PlayerPrefs.SetFloat("downforce", 275f);
            obj.value = 4;
        }else if (temp == 5){
            PlayerPrefs.SetFloat("downforce", 300f);
            obj.value = 5;
        }else if (temp == 6){
            PlayerPrefs.SetFloat("downforce", 325f);
            obj.value = 6;
        }else if (temp == 7){
            PlayerPrefs.SetFloat("downforce", 350f);
            obj.value = 7;
        }else if (temp == 8){
            PlayerPrefs.SetFloat("downforce", 400f);
            obj.value = 8;
        }else if (temp == 9){
            PlayerPrefs.SetFloat("downforce", 500f);
            obj.value = 9;
        }else if (temp == 10){
            PlayerPrefs.SetFloat("downforce", 700f);
            obj.value = 10;
        }
    }

    /// <summary>
    /// Button handler for the steering angle skill.
    /// </summary>
    public void onSteerAngleBuy() {
        onSteerAngleUpdate(steering, steeringText, steeringTextCost);
    }

    /// <summary>
    /// Raises the steering angle skill under the shared charge rules, using "maxSteerAngleValue"
    /// and "maxSteerAngle".
    /// </summary>
    public void onSteerAngleUpdate(Slider obj, Text textChange, Text costChange) {
        int temp = (int)obj.value;

        if (temp > 9) {
            return;
        }


        if ((int)obj.value > PlayerPrefs.GetInt("maxSteerAngleValue", 0))
        {

            if (temp * 999 <= dollar)
            {
                PlayerPrefs.SetInt("maxSteerAngleValue", (int)obj.value);
                PlayerPrefs.SetString("Dollar", (dollar - temp * 999) + "");

                dollar = long.Parse(PlayerPrefs.GetString("Dollar", "0"));

                dollarCount.text = PlayerPrefs.GetString("Dollar", "0");
            }else{
                errorBox.SetActive(true);
                return;
            }
        }

        temp += 1;
        obj.value = temp;
        textChange.text = "Level" + temp + "/10";

        if (temp == 10)
        {
            costChange.text = string.Empty;
        }
        else
        {
            costChange.text = "$ " + temp * 999 + "";
        }
        upgradePercent = (int)((brakeTorqueControl.value + torque.value + steering.value + traction.value + weightDownForce.value + slipControl.value + steeringHelper.value) * 100f / 70f);
        PlayerPrefs.SetInt("Upgrade", upgradePercent);
        upgradeLevel.text = "Upgrade " + upgradePercent + "%";

        float accel = (torque.value + brakeTorqueControl.value + traction.value) / 30f;
        PlayerPrefs.SetFloat("Accel", accel);
        float slipControlVal = (weightDownForce.value + slipControl.value + steeringHelper.value + steering.value) / 40f;
        PlayerPrefs.SetFloat("SlipControl", slipControlVal);
        // The angle rises by 5 per level, from 25 at level 1 to 70 at level 10.
        if (temp == 1){
            PlayerPrefs.SetFloat("maxSteerAngle", 25f);
            obj.value = 1;
        }else if (temp == 2){
            PlayerPrefs.SetFloat("maxSteerAngle", 30f);
            obj.value = 2;
        }else if (temp == 3){
            PlayerPrefs.SetFloat("maxSteerAngle", 35f);
            obj.value = 3;
        }else if (temp == 4){
            PlayerPrefs.SetFloat("maxSteerAngle", 40f);
            obj.value = 4;
        }else if (temp == 5){
            PlayerPrefs.SetFloat("maxSteerAngle", 45f);
            obj.value = 5;
        }else if (temp == 6){
            PlayerPrefs.SetFloat("maxSteerAngle", 50f);
            obj.value = 6;
        }else if (temp == 7){
            PlayerPrefs.SetFloat("maxSteerAngle", 55f);
            obj.value = 7;
        }else if (temp == 8){
            PlayerPrefs.SetFloat("maxSteerAngle", 60f);
            obj.value = 8;
        }else if (temp == 9){
            PlayerPrefs.SetFloat("maxSteerAngle", 65f);
            obj.value = 9;
        }else if (temp == 10){
            PlayerPrefs.SetFloat("maxSteerAngle", 70f);
            obj.value = 10;
        }
    }

    /// <summary>
    /// Button handler for the traction skill.
    /// </summary>
    public void onTractionBuy() {
        onTractionUpdate(traction, tractionText, tractionTextCost);
    }

    /// <summary>
    /// Raises the traction skill under the shared charge rules, using "tractionControlValue" and
    /// "tractionControl".
    /// </summary>
    public void onTractionUpdate(Slider obj, Text textChange, Text costChange) {
        int temp = (int)obj.value;

        if(temp > 9) {
            return;
        }


        if ((int)obj.value > PlayerPrefs.GetInt("tractionControlValue", 0)){
            if (temp * 999 <= dollar){
                PlayerPrefs.SetInt("tractionControlValue", (int)obj.value);
                PlayerPrefs.SetString("Dollar", (dollar - temp * 999) + "");

                dollar = long.Parse(PlayerPrefs.GetString("Dollar", "0"));

                dollarCount.text = PlayerPrefs.GetString("Dollar", "0");
            }else{
                errorBox.SetActive(true);
                return;
            }
        }

        temp += 1;
        obj.value = temp;
        textChange.text = "Level" + temp + "/10";

        if (temp == 10){
            costChange.text = string.Empty;
        } else {
            costChange.text = "$ " + temp * 999 + "";
        }
        upgradePercent = (int)((brakeTorqueControl.value + torque.value + steering.value + traction.value + weightDownForce.value + slipControl.value + steeringHelper.value) * 100f / 70f);
        PlayerPrefs.SetInt("Upgrade", upgradePercent);
        upgradeLevel.text = "Upgrade " + upgradePercent + "%";

        float accel = (torque.value + brakeTorqueControl.value + traction.value) / 30f;
        PlayerPrefs.SetFloat("Accel", accel);
        float slipControlVal = (weightDownForce.value + slipControl.value + steeringHelper.value + steering.value) / 40f;
        PlayerPrefs.SetFloat("SlipControl", slipControlVal);

        // Traction runs from 0 to 0.8 in steps of 0.1, then jumps to 1 at level 10; Start matches
        // these same literals back to levels.
        if (temp == 1) {
            PlayerPrefs.SetFloat("tractionControl", 0f);
            obj.value = 1;
        }
        else if (temp == 2) {
            PlayerPrefs.SetFloat("tractionControl", 0.1f);
            obj.value = 2;
        }
        else if (temp == 3) {
            PlayerPrefs.SetFloat("tractionControl", .2f);
            obj.value = 3;
        }
        else if (temp == 4) {
            PlayerPrefs.SetFloat("tractionControl", .3f);
            obj.value = 4;
        }
        else if (temp == 5) {
            PlayerPrefs.SetFloat("tractionControl", .4f);
            obj.value = 5;
        }
        else if (temp == 6) {
            PlayerPrefs.SetFloat("tractionControl", .5f);
            obj.value = 6;
        }
        else if (temp == 7) {
            PlayerPrefs.SetFloat("tractionControl", .6f);
            obj.value = 7;
        }
        else if (temp == 8) {
            PlayerPrefs.SetFloat("tractionControl", .7f);
            obj.value = 8;
        }
        else if (temp == 9) {
            PlayerPrefs.SetFloat("tractionControl", .8f);
            obj.value = 9;
        }
        else if (temp == 10) {
            PlayerPrefs.SetFloat("tractionControl", 1f);
            obj.value = 10;
        }
    }

    /// <summary>
    /// earnedBox is the reward notice that HandleShowResult opens after a finished ad.
    /// </summary>
    public void onEarnedOpen() {
        earnedBox.SetActive(true);
    }

    public void onEarnedClose() {
        earnedBox.SetActive(false);
    }

    /// <summary>
    /// errorBox is the not-enough-cash notice each purchase method opens when a charge cannot be
    /// paid.
    /// </summary>
    public void onMessageOpen() {
        errorBox.SetActive(true);
    }

    public void onMessageClose() {
        errorBox.SetActive(false);
    }

    /// <summary>
    /// Button handler for a voluntary rewarded video; if the placement is not ready nothing is
    /// shown and no reward is paid.
    /// </summary>
    public void onWatchVideo() {
        ShowOptions op = new ShowOptions();
        
        op.resultCallback = HandleShowResult;

        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", op);
        }
    }


    /// <summary>
    /// Saves the scheme slider's current choice under "Control" and shows the saved notice; Start
    /// reads this key on the next load.
    /// </summary>
    public void saveControlVolume() {
        savedText.SetActive(true);
        PlayerPrefs.SetInt("Control", (int)controlsViewSlider.value);
	}

    /// <summary>
    /// Slider callback that only previews the sprite; it hides the saved notice because the preview
    /// may now differ from what is stored.
    /// </summary>
    public void onControlChanged(Slider obj) {
        savedText.SetActive(false);
        if ((int)obj.value == 1) {
            controls.sprite = control1;
        }else if ((int)obj.value == 2) {
            controls.sprite = control2;
        }else if ((int)obj.value == 3) {
            controls.sprite = control3;
        }else {
            controls.sprite = control4;
        }
    }


    /// <summary>
    /// Referenced by the purchase and message methods above.
    /// </summary>
    public GameObject errorBox;

    public GameObject earnedBox;

    /// <summary>
    /// Input.GetKey is true on every frame the key is held, so pressing Escape in the menu quits
    /// the app.
    /// </summary>
    private void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Targets of Invoke by name, so the strings passed to Invoke must match these method names
    /// exactly.
    /// </summary>
    public void deactiveTestMode()
    {
        testSceneSelectionBox.SetActive(false);
    }

    public void deactiveAudioMode()
    {
        audioSettingsBox.SetActive(false);
    }

    public void deactiveGraphicsMode()
    {
        graphicsSettingsBox.SetActive(false);
    }

    public void deactiveGarageMode()
    {
        garageSettingsBox.SetActive(false);
    }

    /// <summary>
    /// Fires the panel's Close animation, then hides it 0.9 seconds later so the animation can play
    /// before the object is deactivated.
    /// </summary>
    public void closeTestMode() {
        testModeAnimator.SetTrigger("Close");
        Invoke("deactiveTestMode", 0.9f);
    }
    public void closeGarageMode() {
        garageAnimator.SetTrigger("Close");
        Invoke("deactiveGarageMode", 0.9f);
    }

    public void startTestMode()
    {
        testSceneSelectionBox.SetActive(true);
    }

    /// <summary>
    /// Build indices passed to LoadingScreenManager.LoadScene. The race defaults are 2, 4 and 3;
    /// selectBikeSceneNumber has no default here, so it is 0 unless set in the Inspector.
    /// </summary>
    public int selectBikeSceneNumber;
    public int mainRaceSceneNumber = 2;
    public int raceTrackSceneNumber = 4;
    public int countryTrackSceneNumber = 3;

    /// <summary>
    /// Loads the main race scene through the loading screen.
    /// </summary>
    public void startRaceMode()
    {
        LoadingScreenManager.LoadScene(mainRaceSceneNumber);
    }


    public void startRaceTrack()
    {
        LoadingScreenManager.LoadScene(raceTrackSceneNumber);
    }


    public void startCountryTrack()
    {
        LoadingScreenManager.LoadScene(countryTrackSceneNumber);
    }

    /// <summary>
    /// Shows the garage panel; closing goes through closeGarageMode.
    /// </summary>
    public void openGarage()
    {
		garageSettingsBox.SetActive(true);
    }
    public void openAudio()
    {
        audioSettingsBox.SetActive(true);
    }

    public void closeAudio()
    {
		audioAnimator.SetTrigger("Close");
        Invoke("deactiveAudioMode", 0.9f);
    }
    public void closeGraphics()
    {
		graphicsAnimator.SetTrigger("Close");
        Invoke("deactiveGraphicsMode", 0.9f);
    }

    public void openHelp() {
        helpScreen.SetActive(true);
    }

    /// <summary>
    /// The help panel's Animator is fetched at close time rather than held in a field.
    /// </summary>
    public void closeHelp() {
        helpScreen.GetComponent<Animator>().SetTrigger("Close");
        Invoke("deactiveHelp", 0.9f);
    }

    public void deactiveHelp() {
        helpScreen.SetActive(false);
    }

    public void openGfx() {
		graphicsSettingsBox.SetActive(true);
    }

	/// <summary>
	/// Loads the bike selection scene through the loading screen.
	/// </summary>
	public void takeToBikeSelection() {
        LoadingScreenManager.LoadScene(selectBikeSceneNumber);
    }

    /// <summary>
    /// The slider value is truncated to a quality index, saved under "Graphics" and applied at
    /// once; Start applies the same key on the next load.
    /// </summary>
    public void onGraphicsChange(Slider slid)
    {
        print(slid.value);
        PlayerPrefs.SetInt("Graphics", (int)slid.value);
        QualitySettings.SetQualityLevel((int)slid.value);
    }

    /// <summary>
    /// Volume is saved under "Music" and applied at once, so the slider's range sets the volume
    /// range.
    /// </summary>
    public void onMusicSliderChange(Slider slid)
    {
        PlayerPrefs.SetFloat("Music", slid.value);
        musicSource.volume = slid.value;
    }

    public void onSfxSliderChange(Slider slid)
    {
        PlayerPrefs.SetFloat("SFX", slid.value);
        sfxSource.volume = slid.value;
        // Plays the effects source so the new volume can be heard right away.
        sfxSource.Play();
    }

    /// <summary>
    /// Shows the control tab and sends Close to the other two tabs, each of which deactivates 0.9
    /// seconds later.
    /// </summary>
    public void tabOpenControl()
    {
        controlBox.SetActive(true);
        tabCloseAccel();
        tabCloseStability();
    }

    /// <summary>
    /// Fires the control tab's close animation and hides it 0.9 seconds later through closeControl.
    /// </summary>
    public void tabCloseControl()
    {
        controlBoxAnime.SetTrigger("Close");
        Invoke("closeControl", 0.9f);

    }

    public void closeControl() {
        controlBox.SetActive(false);
    }

    /// <summary>
    /// Shows the acceleration tab and closes the control and stability tabs.
    /// </summary>
    public void tabOpenAccel()
    {
        accelerationBox.SetActive(true);
        tabCloseControl();
        tabCloseStability();
    }

    public void tabCloseAccel()
    {
        accelerateBoxAnime.SetTrigger("Close");
        Invoke("closeAccel", 0.9f);
    }

    public void closeAccel() {
        accelerationBox.SetActive(false);
    }

    public void closeStability() {
        stabilityBox.SetActive(false);
    }

    /// <summary>
    /// Shows the stability tab and closes the acceleration and control tabs.
    /// </summary>
    public void tabOpenStability()
    {
        stabilityBox.SetActive(true);
        tabCloseAccel();
        tabCloseControl();
    }


    public void tabCloseStability()
    {
        stabilityBoxAnime.SetTrigger("Close");
        Invoke("closeStability", 0.9f);
    }

    /// <summary>
    /// Ad result callback shared by Start and onWatchVideo. Only a finished ad pays: the balance is
    /// reread from "Dollar", 1000 is added and saved, and the label is refreshed, so 2500 becomes
    /// 3500. Skipped and failed ads only log.
    /// </summary>
    public void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                onEarnedOpen();
                // Reading from PlayerPrefs rather than the cached field picks up any balance saved
                // since the field was last set.
                dollar = long.Parse(PlayerPrefs.GetString("Dollar", "0"));
                PlayerPrefs.SetString("Dollar", string.Empty + (dollar + 1000));

                dollar = long.Parse(PlayerPrefs.GetString("Dollar", "0"));

                // The label shows the plain number here, without the zero padding of the Start
                // default.
                dollarCount.text = string.Empty + dollar;

                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
