// Small helpers for the scene builders: objects, widgets, buttons, pop-ups and prefabs as a scene file would
// hold them.
using System.Collections.Generic;
using UnityEngine;

public static class Ui
{
    public static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
        return go;
    }

    public static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    public static UISprite Sprite(GameObject parent, string name, string spriteName)
    {
        UISprite sprite = Add<UISprite>(parent, name);
        sprite.spriteName = spriteName;
        return sprite;
    }

    public static UILabel Label(GameObject parent, string name, string text)
    {
        UILabel label = Add<UILabel>(parent, name);
        label.text = text;
        return label;
    }

    /// <summary>A button as the pop-up managers bind it: named btnXxx, with a sprite, a label and a collider.</summary>
    public static T Button<T>(GameObject parent, string name, string spriteName, string text = null) where T : Component
    {
        GameObject go = Child(parent, name);
        go.AddComponent<BoxCollider>().size = new Vector3(100, 60, 1);
        go.AddComponent<UISprite>().spriteName = spriteName;
        if (text != null) Label(go, "label", text);
        return go.AddComponent<T>();
    }

    /// <summary>A pop-up under parent, inactive until shown; it moves and scales itself.</summary>
    public static T PopUp<T>(GameObject parent, string name) where T : AbstractPopUp
    {
        GameObject go = Child(parent, name);
        go.AddComponent<UIPanel>();
        T popUp = go.AddComponent<T>();
        popUp.positionTransform = go.transform;
        popUp.scaleTransform = go.transform;
        go.SetActive(false);
        return popUp;
    }

    /// <summary>The UI root: a 1024-unit-high interface seen by an orthographic UI camera, as NGUI sets it up.</summary>
    public static GameObject Root(out GameObject camera)
    {
        GameObject root = Child(null, "UI Root");
        root.AddComponent<UIRoot>();
        root.transform.localScale = Vector3.one * (2f / PopUpConsts.HeightScene);
        camera = Child(root, "Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
        camera.tag = "MainCamera";
        return root;
    }

    /// <summary>The touch block and shadow managers that every scene's pop-ups need.</summary>
    public static void PopUpLayers(GameObject camera)
    {
        TouchBlockManager blocks = Add<TouchBlockManager>(camera, "TouchBlockManager");
        blocks.touchBlockFactory = blocks.gameObject.AddComponent<TouchBlockFactory>();
        blocks.touchBlockFactory.prefabTouchBlock = Engine.Asset(() =>
        {
            var block = new GameObject("TouchBlock");
            block.AddComponent<BoxCollider>();
            return block;
        });
        ShadowManager shadows = Add<ShadowManager>(camera, "ShadowManager");
        shadows.shadowFactory = shadows.gameObject.AddComponent<ShadowFactory>();
        shadows.shadowFactory.prefabShadow = Engine.Asset(() =>
        {
            var shadow = new GameObject("Shadow");
            shadow.AddComponent<UIPanel>().alpha = 0f;
            shadow.AddComponent<TweenAlpha>().enabled = false;
            shadow.AddComponent<AnimationShadow>();
            shadow.AddComponent<Shadow>();
            Sprite(shadow, "sprite", "shadow");
            return shadow;
        });
    }

    public static T At<T>(T c, float x, float y) where T : Component
    {
        c.transform.localPosition = new Vector3(x, y, 0);
        return c;
    }

    public static GameObject At(GameObject go, float x, float y) { return At(go.transform, x, y).gameObject; }

    /// <summary>A pop-up button at (x, y).</summary>
    public static PopUpBaseButton Button(Component popUp, string name, float x, float y, string sprite, string text = null)
    {
        return At(Button<PopUpBaseButton>(popUp.gameObject, name, sprite, text), x, y);
    }

    /// <summary>A pop-up with its close button.</summary>
    public static T ClosablePopUp<T>(GameObject parent, string name) where T : AbstractPopUp
    {
        T popUp = PopUp<T>(parent, name);
        Button(popUp, "btnClose", 230, 400, "btnClose");
        return popUp;
    }

    /// <summary>The currency shop: four offer plates, each with its buy button.</summary>
    public static CurrencyShopPopUp CurrencyShop(GameObject parent)
    {
        CurrencyShopPopUp shop = ClosablePopUp<CurrencyShopPopUp>(parent, "CurrencyShop");
        shop._offers = new List<CurrencyShopOfferPlate>();
        for (int i = 1; i <= 4; i++)
        {
            CurrencyShopOfferPlate plate = At(Add<CurrencyShopOfferPlate>(shop.gameObject, "offer_" + i), 0, 330 - 160 * i);
            plate._btn = At(Button<CurrencyShopButton>(plate.gameObject, "btnBuyCurrency_" + i, "CurrencyShop-buy"), 180, 0);
            shop._offers.Add(plate);
        }
        return shop;
    }

    /// <summary>The "not enough" offer.</summary>
    public static OutOfPopUp OutOf(GameObject parent)
    {
        OutOfPopUp outOf = ClosablePopUp<OutOfPopUp>(parent, "OutOf");
        Button(outOf, "btnBuy", 0, -200, "OutOf-buy", "Buy");
        return outOf;
    }
}
