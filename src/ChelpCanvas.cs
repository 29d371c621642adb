/*
 * Runs a help popup of four page panels that the left and right buttons cycle through, wrapping
 * from the last page to the first and back. curPageNum is one-based, so the current panel is
 * helpPagePanel[curPageNum - 1]. With spinAniFlag set, the outgoing page stays active and plays an
 * off animation while the incoming page plays an on animation. Otherwise the outgoing page is
 * simply hidden. A caller fills the page texts and title through dspHelpPage2Text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ChelpCanvas : MonoBehaviour {
    public bool spinAniFlag;
    public Button helpExitBtn;      //  질문 닫기 버튼
    public Button helpLeftSpinBtn;  //  질문에서 왼쪽으로 돌리기 버튼
    public Button helpRightSpinBtn; //  질문에서 오른쪽으로 돌리기 버튼
    public RectTransform[] helpPagePanel;    //  도움말 선택 화면 패널 오브제
    private int curPageNum = 1;     //  현재 페이지 숫자
    private int totalPageNum = 4;   //  총 페이지 숫자
    public Text helpTitleText;      //  제목
    public Text[] helpPage2Text;    //  2페이지 제목들
    public Text[] helpPage3Text;    //  3페이지 제목들
    public Text[] helpPage4Text;    //  4페이지 제목들
    // Use this for initialization
    void Start () {
        setHelpPopup();
        helpLeftSpinBtn.onClick.AddListener(onLeftSpinBtnClick);
        helpRightSpinBtn.onClick.AddListener(onRightSpinBtnClick);
    }
    
    public void setHelpPopup() {        //  도움말 화면을 세팅
        // Hides panels 1 to 3, leaving only the first page (index 0) visible, which matches
        // curPageNum starting at 1.
        for(int i = 1; i < 4; i++) {
            helpPagePanel[i].gameObject.SetActive(false);
        }
    }
    
    //  도움말 화면에 표시될 텍스트들을 적는다.
    public void dspHelpPage2Text(string[] tstr) {
        // Reads tstr in order: 3 texts for page 2, then 2 for page 3, then 6 for page 4, and
        // finally the title at index 11, so tstr needs at least 12 entries.
        int cct = 0;
        for(int i = 0; i < 3; i++) {
            helpPage2Text[i].text = tstr[cct];
            cct++;
        }
        for(int i = 0; i < 2; i++) {
            helpPage3Text[i].text = tstr[cct];
            cct++;
        }
        for(int i = 0; i < 6; i++) {
            helpPage4Text[i].text = tstr[cct];
            cct++;
        }
        
        helpTitleText.text = tstr[cct];
    }
    
    //  도움말 화면에서 << 버튼을 클릭했음을 인식한다.
    void onLeftSpinBtnClick() {
        if(spinAniFlag) {
            // The outgoing page is kept active here rather than hidden, so its off animation is
            // the only thing that changes it.
            helpPagePanel[curPageNum - 1].gameObject.SetActive(true);
            helpPagePanel[curPageNum - 1].animation.Play("helpPageRightOff");
        }
        else {
            helpPagePanel[curPageNum - 1].GetComponent<CanvasGroup>().alpha = 1;
            helpPagePanel[curPageNum - 1].gameObject.SetActive(false);
        }
        
        curPageNum -= 1;
        if(curPageNum < 1) {
            // Wraps from page 1 back to the last page; for example, curPageNum 1 becomes 0, then
            // 4.
            curPageNum = totalPageNum;
        }
        
        helpPagePanel[curPageNum - 1].gameObject.SetActive(true);
        helpPagePanel[curPageNum - 1].GetComponent<CanvasGroup>().alpha = 1;
        if(spinAniFlag) {
            helpPagePanel[curPageNum - 1].animation.Play("helpPageRightOn");
        }
        CgameData.instance.playBTSound();
    }
    
    //  도움말 화면에서 >> 버튼을 클릭했음을 인식한다.
    void onRightSpinBtnClick() {
        if(spinAniFlag) {
            helpPagePanel[curPageNum - 1].gameObject.SetActive(true);
            helpPagePanel[curPageNum - 1].animation.Play("helpPageLeftOff");
        }
        else {
            helpPagePanel[curPageNum - 1].GetComponent<CanvasGroup>().alpha = 1;
            helpPagePanel[curPageNum - 1].gameObject.SetActive(false);
        }
        
        curPageNum += 1;
        if(curPageNum > totalPageNum) {
            // Wraps from the last page back to page 1.
            curPageNum = 1;
        }
        
        helpPagePanel[curPageNum - 1].gameObject.SetActive(true);
        helpPagePanel[curPageNum - 1].GetComponent<CanvasGroup>().alpha = 1;
        if(spinAniFlag) {
            helpPagePanel[curPageNum - 1].animation.Play("helpPageLeftOn");
        }
        CgameData.instance.playBTSound();
    }
    
    //각 버튼에 대한 버튼 입력 처리
    public void helpExitBtnClick(int tnum) {
        CgameData.instance.playBTSound();
        // Closing destroys the popup's GameObject rather than hiding it.
        Destroy(this.gameObject);
    }
}
