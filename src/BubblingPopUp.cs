/*
 * Registers the "Bubbling" pop-up with no button managers and keeps it at unit scale on every
 * aspect ratio.
 */
using UnityEngine;

public class BubblingPopUp : AbstractPopUp
{
    public override void init()
    {
        this.init("Bubbling");
    }

    protected override void setUpScale()
    {
        this.scaleTransform.localScale = new Vector3(1f, 1f, 1f);
    }
}
