/*
 * Switches the highlight between the cash and gold shop tabs. The clicked tab takes its accent
 * color, green or orange, and the other turns grey.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopButtonColorChange : MonoBehaviour 
{
	public Image cashButtonIMG, goldButtonIMG;

	public void OnClickCash()
	{
		cashButtonIMG.color = new Color32(0, 255, 0, 255);
		goldButtonIMG.color = new Color32(120, 120, 120, 255);
	}

	public void OnClickGold()
	{
		cashButtonIMG.color = new Color32(120, 120, 120, 255);
		goldButtonIMG.color = new Color32(255, 162, 0, 255);
	}
}
