/*
 * Forwards taps on one tile to BlockBaseEvent and raises or lowers that tile's sprites. While
 * clicks are allowed, a tap on the selected group merges it with the double-tap sound, and any
 * other tap selects a new group with the single-tap sound.
 */
using UnityEngine;

public class BlockSubEvent : MonoBehaviour {
    public UILabel mLabel;
    public UISprite mSprite;
    public UISprite mSptLock;
    public BlockBaseEvent mBaseEvent;
    public int mId;

    private Vector3 mDefaultPos = new Vector3(0, 0);
    private Vector3 mPopedPos = new Vector3(0, 8);

    void OnClick() {
        if (mBaseEvent.GetClickable()) {
            if (mBaseEvent.DoublePopChecking(mId)) {
                GVarSets.gAudioMgr.PlayAudioClipButDouTap(0.5f);
                mBaseEvent.DisapearPopedTiles();
            }
            else {
                GVarSets.gAudioMgr.PlayAudioClipButTap(0.5f);
                mBaseEvent.Show3DofTheSame(mId);
            }
        }
    }

    public void MoveToPos() {

    }

    /// <summary>
    /// A raised tile shifts up 8 units and shows its lock sprite.
    /// </summary>
    public void Show3DTile() {
        mSprite.transform.localPosition = mPopedPos;
        mSptLock.transform.localPosition = mPopedPos;
        mSptLock.gameObject.SetActive(true);
    }

    public void Hide3DTile() {
        mSprite.transform.localPosition = mDefaultPos;
        mSptLock.transform.localPosition = mDefaultPos;
        mSptLock.gameObject.SetActive(false);
    }
}
