using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects that the game's scene would hold: GameManager with its screens, each named after
/// its SceneName, and every serialized field filled with a blank placeholder. The root is built
/// inactive, filled, then activated, so that Awake and OnEnable run as in Unity.
/// </summary>
public static class Scene
{
    static readonly Type[] Screens = {
        typeof(HomeCtrl), typeof(GameCtrl), typeof(FinishCtrl), typeof(ResurrectionCtrl), typeof(RewardCtrl),
        typeof(Reward2Ctrl), typeof(SceneCtrl), typeof(PauseCtrl), typeof(ShopCtrl), typeof(MatchCtrl),
        typeof(MatchFinish), typeof(SceneSkinCtrl), typeof(TeachCtrl), typeof(GMCtrl)
    };
    static readonly string[] Extra = { "SceneSkin", "Teach", "GM" };

    // Array fields, as long as their users index them.
    static readonly Dictionary<string, int> Lengths = new Dictionary<string, int> {
        { "BallSp", 39 }, { "BGsp", 5 }, { "Clips", 20 }, { "Backboard", 2 }, { "MatchText", 2 },
        { "Page", 4 }, { "UIToggle", 4 }, { "BtnGift", 3 }, { "noAdGo", 1 }, { "BallBtnSp", 39 },
        { "Reward", 2 }, { "ShowImg", 2 }, { "InputBtn", 4 }
    };

    public static GameManager Build()
    {
        GameObject root = new GameObject("GameManager");
        root.SetActive(false);
        GameManager gm = root.AddComponent<GameManager>();
        gm.Scenes = new SceneCtrl[Screens.Length];
        // The screens are off but the shop, whose instance MatchFinish's Buy reaches before the
        // shop may have opened; the game closes it when it opens Home.
        for (int i = 0; i < Screens.Length; i++)
        {
            string name = i >= 11 ? Extra[i - 11] : ((GameManager.SceneName)i).ToString();
            GameObject screen = Child(root.transform, name, Screens[i] == typeof(ShopCtrl));
            screen.AddComponent<CanvasGroup>();
            gm.Scenes[i] = (SceneCtrl)screen.AddComponent(Screens[i]);
            Fill(gm.Scenes[i]);
        }
        Fill(gm);
        Fill(Child(root.transform, "Audio", true).AddComponent<AudioManager>());
        Child(root.transform, "ShareManager", true).AddComponent<ShareManager>();

        ShopCtrl shop = (ShopCtrl)gm.Scenes[(int)GameManager.SceneName.Shop];
        shop.UISR.content = (RectTransform)shop.SceneContent;
        shop.Page[0].SetActive(true);
        SceneSkinCtrl skin = (SceneSkinCtrl)gm.Scenes[11];
        skin.UISR.content = (RectTransform)skin.Content;
        GameCtrl game = (GameCtrl)gm.Scenes[(int)GameManager.SceneName.Game];
        game.BallObj.AddComponent<BallCtrl>();
        game.Mode1Time.AddComponent<Animation>();
        ((RewardCtrl)gm.Scenes[(int)GameManager.SceneName.Reward]).RewardObj.AddComponent<Animation>();

        root.SetActive(true);
        Engine.Frame();
        return gm;
    }

    static GameObject Child(Transform parent, string name, bool active)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// Fills each empty public field of a component with a placeholder under it: a GameObject (off,
    /// as the parts that the scripts show themselves), a child carrying the component, or an asset.
    /// </summary>
    static void Fill(Component c)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(c) != null || f.IsDefined(typeof(HideInInspector), true))
            {
                continue;
            }
            if (f.FieldType.IsArray)
            {
                Type t = f.FieldType.GetElementType();
                if (!Lengths.ContainsKey(f.Name) || !typeof(UnityEngine.Object).IsAssignableFrom(t))
                {
                    continue;
                }
                Array a = Array.CreateInstance(t, Lengths[f.Name]);
                for (int i = 0; i < a.Length; i++)
                {
                    a.SetValue(Make(c.transform, t, f.Name + i), i);
                }
                f.SetValue(c, a);
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
            {
                f.SetValue(c, Make(c.transform, f.FieldType, f.Name));
            }
        }
    }

    static object Make(Transform parent, Type t, string name)
    {
        if (t == typeof(GameObject))
        {
            return Child(parent, name, false);
        }
        if (typeof(Component).IsAssignableFrom(t))
        {
            GameObject go = Child(parent, name, true);
            if (typeof(Transform).IsAssignableFrom(t))
            {
                return go.transform;
            }
            Component c = go.AddComponent(t);
            Fill(c);
            return c;
        }
        UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance(t);
        o.name = name;
        return o;
    }
}
