/*
 * Sets up the goals list for a level pack and wraps its fade and roll-up helpers. init scales the
 * list against the screen aspect ratio, fills the items, and deactivates the whole list when there
 * are no goals. In that case the helpers are never fetched, so show, hide and roolUpOrDown do
 * nothing. locate puts the list at the depth for a pop-up layer.
 */
using UnityEngine;

public class InterfaceGoalsList : MonoBehaviour
{
    public PopUpBaseButton btnGoalsListClose;

    private InterfaceGoalsListAlpha _goalsListAlpha;
    private InterfaceGoalsListPosition _goalsListPosition;

    private InterfaceGoalsItems _goalsItems;

    public void init(int indexLevelPack)
    {
        // The scale is 1 / (0.75 × ratio): a ratio of 4/3 gives a scale of 1, and a ratio of 16/9
        // gives 0.75.
        float aspectRation = 0.75f * CheckerAspectRatio.getAspectRation();
        this.transform.localScale = new Vector3(1/ aspectRation, 1 / aspectRation, 1);

        this._goalsItems = this.GetComponent<InterfaceGoalsItems>();
        this._goalsItems.init(indexLevelPack);

        if (this._goalsItems.isEmpty())
        {
            this.gameObject.SetActive(false);
            return;
        }
        this.gameObject.SetActive(true);

        this._goalsListAlpha = this.GetComponent<InterfaceGoalsListAlpha>();
        this._goalsListAlpha.init();

        this._goalsListPosition = this.GetComponent<InterfaceGoalsListPosition>();
        this._goalsListPosition.init(this.btnGoalsListClose);
    }

    public bool isOpen()
    {
        // The list counts as open only when it is active, its position helper is set up, and that
        // helper is at or heading to the open spot.
        return this.gameObject.activeSelf && this._goalsListPosition != null && this._goalsListPosition.isOpen();
    }

    public void locate(int layer)
    {
        this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y,
                                                   -PopUpConsts.LayerDepth * layer);
    }

    public void show()
    {
        if (this._goalsListAlpha != null)
        {
            this._goalsListAlpha.show();
        }
    }

    public void hide()
    {
        if (this._goalsListAlpha != null)
        {
            this._goalsListAlpha.hide();
        }
    }

    public void roolUpOrDown()
    {
        if (this._goalsListPosition != null)
        {
            this._goalsListPosition.showOrHide();
        }
    }
}
