/*
 * Adds a confetti burst to PoseDrag's correct drop, playing it when assigned before the base call
 * clears _hasRightPose and locks further input.
 */
using Com.IxneLix.AudioBankTemplate;
using DG.Tweening;
using IxneLixKingsEng24h;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace PoseMaster
{
public class PoseDragLv16 : PoseDrag
{
	public override void OnSetRightPose()
	{
		if (this._fxConfety)
		{
			this._fxConfety.Play();
		}
		base.OnSetRightPose();
	}

	protected override void OnShowSuggest()
	{
		base.OnShowSuggest();
	}

	[SerializeField]
	private ParticleSystem _fxConfety;
}
}
