/*
 * Holds references to one level entry's play button, level text, background image and done tick.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

namespace PoseMaster
{
	public class ItemLevel : MonoBehaviour
	{
		public UIButton BtnPlay;
		public TextMeshProUGUI TxtLevel;
		public Image ImgBG;
		public GameObject TickDone;
	}
}
