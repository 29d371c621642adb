/*
 * Info screen view that other code fills through the dsp methods, which write texts, gauge fill
 * amounts and sprites loaded from Resources. Button clicks are forwarded out through four events,
 * and each one is followed by the button sound from the shared game data. The only state the class
 * keeps is that reference, taken in Start, so the click handlers need Start to have run. The stats
 * and rank methods assume exactly eight entries, both in the incoming arrays and in the wired UI
 * arrays.
 */
using UnityEngine;
using UnityEngine.UI;

public class CinfoCanvas : MonoBehaviour
{
    public Button infoBackBtn;
    public Button infoStatsPlusBtn; //gold plus btn
    public Button infoFreeGoldBtn;  //cash plus btn

    public Button infoShopBtn;
    public Button infoRankBtn;
    public Button infoAchieveBtn;
    public Button infoHelpBtn;
    public Button infoPlayBtn;

    public Text infoLevelText;
    public Text infoStaminaText;
    public Text infoGoldText;
    public Text infoCashText;

    public Image infoMyLeagueIdxIcon;
    public Image infoMyTeamIdxIcon;
    public Text infoMyTeamNameText;
    public Text infoMyTeamSeasonSaveText;
    public Text infoMyTeamSeasonLoseText;

    public RectTransform[] listItems;

    public Text statsTitle0;
    public Text statsTitle1;
    public Text[] statsNames;
    public Text[] infoStatsText;

    public RectTransform[] shopGroups;

    public Image staminaGauge;
    public Image expGauge;
    public Image staminaIconGauge;
    public Text seasonName;
    public Image postImage;

    public Button[] plustButtons;
    public Image[] plusImgs;

    public event DLG_popClick onBackBtnClick;
    public event DLG_popClick onPlusBtnClick;
    public event DLG_popClick onSoftBtnClick;
    public event DLG_popClick onPlayBtnClick;

    CgameData gConfig;

    private void Start()
    {
        gConfig = CgameData.instance;
    }

    public void dspSeasonName(string str)
    {
        seasonName.text = str;
    }

    public void dspLevel(int level, float fNum)
    {
        infoLevelText.text = "Lv. " + level.ToString();
        // Image clamps fillAmount to the 0–1 range, so values outside it show as an empty or full
        // bar.
        expGauge.fillAmount = fNum;
    }

    public void dspStamina(string num, float fNum)
    {
        infoStaminaText.text = num;
        staminaGauge.fillAmount = fNum;
    }

    public void dspStaminaIconGauge(float num)
    {
        staminaIconGauge.fillAmount = num;
    }

    public void dspGold(int num)
    {
        // The "#,###0" format adds group separators and always keeps at least one digit: 1234567
        // shows as 1,234,567 and 0 shows as 0.
        infoGoldText.text = string.Format("{0:#,###0}", num);
    }

    public void dspCash(int num)
    {
        infoCashText.text = string.Format("{0:#,###0}", num);
    }

    public void dspMyTeamInfo(int myTeamLeagueLevel, int levels, int myTeamIconIdx, string myTeamName, int myTeamSeasonSave, int myTeamSeasonLose)
    {
        infoMyLeagueIdxIcon.sprite = Resources.Load<Sprite>("Texture/info_img/league" + myTeamLeagueLevel);
        // Team sprites are numbered from 1, so icon index 0 loads t1.
        infoMyTeamIdxIcon.sprite = Resources.Load<Sprite>("Texture/info_img/t" + (myTeamIconIdx + 1));
        infoMyTeamNameText.text = myTeamName;
        infoMyTeamSeasonSaveText.text = System.Convert.ToString(myTeamSeasonSave);
        infoMyTeamSeasonLoseText.text = System.Convert.ToString(myTeamSeasonLose);

        // A levels value of 0 hides the post image; otherwise it loads league(4 + levels), so
        // levels 2 loads league6.
        if (levels == 0)
        {
            postImage.gameObject.SetActive(false);
            postImage.enabled = false;
        }
        else
        {
            postImage.gameObject.SetActive(true);
            postImage.enabled = true;
            postImage.sprite = Resources.Load<Sprite>("Texture/info_img/league" + (4 + levels));
        }
    }

    public void dspStatsTitle(string t0, string t1)
    {
        statsTitle0.text = t0;
        statsTitle1.text = t1;
    }

    public void dspStatsNames(string [] tstr)
    {
        for (int i = 0; i < 8; i++)
        {
            statsNames[i].text = tstr[i];
        }
    }

    public void dspStats(string[] tstr)
    {
        for (int i = 0; i < 8; i++)
        {
            infoStatsText[i].text = tstr[i];
        }
    }

    public void dspRankList(int[] iconIdx, string [] tNames, string [] grades, int myID)
    {
        // Ranks are shown 1 to 8 by position. The highlighted row is the one whose icon index
        // equals myID.
        for (int i = 0; i < 8; i++)
        {

            RectTransform rect_parent = listItems[i];
            ClistItem mlistItem = rect_parent.GetComponent<ClistItem>();

            mlistItem.setData(i + 1, iconIdx[i], tNames[i], grades[i]);

            if (iconIdx[i] == myID)
            {
                mlistItem.setBG(true);
            }
            else
            {
                mlistItem.setBG(false);
            }
        }
    }

    public void dspStaminaGauge(float num)
    {
        staminaGauge.fillAmount = num;
    }

    public void shopGroupsVisible(bool res)
    {
        for (int i = 0; i < shopGroups.Length; i++)
        {
            shopGroups[i].gameObject.SetActive(res);
        }
    }

    public void backBtnClick(int num)
    {
        // Events are invoked without a null check, so a subscriber must be attached before the
        // button is used.
        onBackBtnClick(num);
        gConfig.playBTSound();
    }

    public void PlusBtnClick(int num)
    {
        onPlusBtnClick(num);
        gConfig.playBTSound();
    }

    public void SoftBtnClick(int num)
    {
        onSoftBtnClick(num);
        gConfig.playBTSound();
    }

    public void playBtnClick(int num)
    {
        onPlayBtnClick(num);
        gConfig.playBTSound();
    }

    public void setPlustBT(int[] arr)
    {
        // Only the first three entries are read, and this method only disables, so a button with a
        // nonzero entry keeps whatever state it already has.
        for (int i = 0; i < 3; i++)
        {

            if (arr[i] == 0)
            {
                plustButtons[i].enabled = false;
                plusImgs[i].enabled = false;
            }
        }
    }

    public void disableRank()
    {
        infoRankBtn.gameObject.SetActive(false);
    }
}
