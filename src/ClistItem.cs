/*
 * Shows one list row: setData fills or blanks its number, team icon, name and result, and setBG
 * toggles its background alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClistItem : MonoBehaviour
{
	public Text num;
	public Image teamIcon;
	public Text teamName;
	public Text winLost;


	void Start()
	{
		
	}


	public void setBG(bool res)
	{
		Image image=GetComponent<Image>();
		Color color=image.color;


		if(res)
		{
			color.a=0.7f;
		}
		else
		{
			color.a=0;
		}

		image.color=color;
	}

	public void setData(int _num,int iconNum,string tName,string result)
	{
		// An empty team name hides all four fields, leaving a blank row.
		if(tName.Equals(string.Empty))
		{
			num.enabled=false;
			teamIcon.enabled=false;
			teamName.enabled=false;
			winLost.enabled=false;

			return;
		}

		num.enabled=true;
		teamIcon.enabled=true;
		teamName.enabled=true;
		winLost.enabled=true;

		num.text=_num.ToString();
		// iconNum is zero-based: 0 loads Texture/info_img/t1.
		teamIcon.sprite=Resources.Load<Sprite>("Texture/info_img/t"+(iconNum+1));
		teamName.text=tName;
		winLost.text=result;
	}
}
