/*
 * Each frame, reveals the assigned part once the linked PoseCtrl reports both its target and
 * current pose equal to _truPose; nothing here hides it again.
 */
using Com.IxneLix.AudioBankTemplate;
using UnityEngine;

namespace PoseMaster
{
public class PartCtrl : MonoBehaviour
{
    private void Update()
    {
        if (this._posCtrl.TruePose == this._truPose && this._posCtrl.CurPose == this._truPose && this._part != null)
        {
            this._part.SetActive(true);
        }
    }

    [SerializeField]
    private PoseCtrl _posCtrl;

    [SerializeField]
    private GameObject _part;

    [SerializeField]
    private int _truPose;
}
}
