// The start: does the engine's part. It builds MainScene and MapScene and a builder for every
// Resources path, then reads commands from standard input, one a line, runs frames and prints the
// screen. See README.md for the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    private const float FrameTime = 1f / 30;

    public static void Main()
    {
        // Builders must be registered before the first scene loads, because scripts look up
        // prefabs by these Resources paths as soon as they run; the initial MainScene screen is
        // printed before any input is read.
        Setup();
        Console.Write(Run("scene MainScene"));
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // Reflection wraps exceptions thrown by an invoked method in an outer exception, so
            // the inner message is printed when there is one; a failing line never stops the input
            // loop.
            try { Console.Write(Run(line)); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
    }

    // Registers the prefabs; per prefab only the array sizes and a few children differ.
    public static void Setup()
    {
        // With the invariant culture, float.Parse, the "###,###,##0" formats and printed vectors
        // and colours look the same on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Prefab("UI/WindowStore/CanvasStore", typeof(UIStoreMenu), 4);
        // Six slots match the six packs; each price and reward text pair is moved under its own
        // IAP_i child, so the printed paths read PanelIAPs/IAP_0/textPriceIAP_0.
        Prefab("UI/WindowStore/PanelIAPs", typeof(UIStoreIAPs), 6, c =>
        {
            UIStoreIAPs iaps = (UIStoreIAPs)c;
            for (int i = 0; i < 6; i++)
            {
                GameObject slot = new GameObject("IAP_" + i);
                slot.transform.SetParent(c.transform);
                iaps.textPriceIAP[i].transform.SetParent(slot.transform);
                iaps.textRewardIAP[i].transform.SetParent(slot.transform);
            }
        });
        Prefab("UI/WindowStore/PanelChests", typeof(UIStoreChests), 3);
        Prefab("UI/WindowStore/PanelHeroes", typeof(UIStoreHeroes), 3);
        Prefab("UI/WindowStore/PanelMercenaries", typeof(UIStoreMercenaries), 4);
        Prefab("UI/WindowStore/CanvasStoreBuyHero", typeof(UIWindowStoreHero), 0);
        Prefab("UI/WindowStore/CanvasStoreBuyMercenary", typeof(UIWindowStoreMercenary), 0);
        string[] chests = { "BronzeChest", "SilverChest", "GoldChest" };
        for (int i = 0; i < chests.Length; i++)
        {
            // The copy is needed because the lambda runs later, when the prefab is built;
            // capturing i directly would give every chest the final value 3.
            int chestIndex = i;
            Prefab("Canvas/Chest/" + chests[i], typeof(ChestController), 0, c => ((ChestController)c).chestIndex = chestIndex);
        }
        Prefab("Canvas/Character/CanvasUnlockHero", typeof(AnimationUnlockCharacter), 4);
        Prefab("Canvas/Character/CanvasUnlockMercenary", typeof(AnimationUnlockCharacter), 4);
        Prefab("Canvas/CanvasOfferMenu", typeof(UIOfferMenuController), 2);
        Prefab("Canvas/CanvasShowOffer", typeof(UIShowOfferController), 2);
    }

    public static void LoadScene(string name)
    {
        SceneManager.LoadScene(name);
        // The two slots give SfxUIController two clips, one for each SfxUI value.
        Build("Engines", 2, typeof(StationEngineIAP), typeof(StationEngineFirebase), typeof(SfxUIController), typeof(UIAdapter)).SetActive(true);
        // Only the name MapScene gets the map HUD; any other name gets MainScene's controllers,
        // whose four slots match the four heroes.
        GameObject gameController = name == "MapScene"
            ? Build("GameController", 4, typeof(UIMapController))
            : Build("GameController", 4, typeof(MainController), typeof(UIController), typeof(UpgradesController), typeof(CardsController), typeof(OfferController));
        gameController.tag = "GameController";
        gameController.SetActive(true);
    }

    // Runs one command, then its frames, and returns the screen.
    public static string Run(string line)
    {
        // An empty or unknown command matches no case and still runs one frame and prints the
        // screen; a missing argument throws and is reported by Main.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        switch (words.FirstOrDefault())
        {
            case "scene":
                LoadScene(words[1]);
                break;
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                // For example, "wait 1.5" gives 1.5 / (1/30) = 45 frames, and "wait 0" runs no
                // frame and only prints.
                frames = (int)Math.Round(float.Parse(words[1]) / FrameTime);
                break;
            case "call":
                // The type is looked up by full name among the game scripts. The target is the
                // last active object in Engine.Objects order that has that component. If none has
                // it, the call throws and Main prints an error. A fourth word becomes the single
                // int argument, for example "call UIStoreChests ButtonBuyChest 2".
                Type type = typeof(UIStoreMenu).Assembly.GetType(words[1]);
                Component target = Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent(type)).LastOrDefault(c => c != null);
                target.GetType().GetMethod(words[2]).Invoke(target, words.Length > 3 ? new object[] { int.Parse(words[3]) } : null);
                break;
        }
        for (int i = 0; i < frames; i++) Engine.Frame(FrameTime);
        StringBuilder screen = new StringBuilder();
        foreach (GameObject root in Engine.Objects.Where(g => g.transform.parent == null).ToList()) Print(root.transform, root.name, screen);
        return screen.AppendLine().ToString();
    }

    // Each active object that shows something, as root/child: what it shows.
    private static void Print(Transform transform, string path, StringBuilder screen)
    {
        GameObject go = transform.gameObject;
        // An inactive object hides its whole subtree, so no descendant of it is printed.
        if (!go.activeSelf) return;
        List<string> shown = new List<string>();
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        Button button = go.GetComponent<Button>();
        if (text != null && text.text != "") shown.Add(text.text);
        if (image != null && image.enabled && image.sprite != null) shown.Add(image.sprite.name);
        if (button != null && !button.interactable) shown.Add("not interactable");
        if (!go.transform.anchoredPosition.Equals(Vector2.zero)) shown.Add("at " + go.transform.anchoredPosition);
        // A Text's colour takes precedence; otherwise the colour of an enabled Image is used, and
        // white is left unprinted.
        Color? color = text != null ? text.color : image != null && image.enabled ? image.color : null;
        if (color != null && !color.Equals(Color.white)) shown.Add("colour " + color);
        // An object that shows nothing gets no line, but its children are still visited.
        if (shown.Count > 0) screen.AppendLine(path + ": " + string.Join(", ", shown));
        for (int i = 0; i < transform.childCount; i++) Print(transform.GetChild(i), path + "/" + transform.GetChild(i).gameObject.name, screen);
    }

    private static void Prefab(string path, Type type, int slots, Action<Component> children = null)
    {
        // Each call of the builder makes a fresh object named after the last path segment. The
        // children callback runs after Build, so the arrays it uses are already filled.
        Engine.prefabs[path] = () =>
        {
            GameObject go = Build(path.Split('/').Last(), slots, type);
            children?.Invoke(go.GetComponent(type));
            return go;
        };
    }

    // An inactive object with these components. Like a prefab, it holds what their public fields
    // reference: a child named after the field, a blank Sprite or AudioClip, a ScriptableObject.
    private static GameObject Build(string name, int slots, params Type[] types)
    {
        GameObject go = new GameObject(name);
        // The object is deactivated before components are added, so every reference is set before
        // activation runs the components' Awake.
        go.SetActive(false);
        foreach (Type type in types)
        {
            Component component = go.AddComponent(type);
            // Only public instance fields declared on the type itself are filled. Inherited fields
            // and non-Unity fields, such as chestIndex, keep their defaults.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                Type element = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
                if (!typeof(UnityEngine.Object).IsAssignableFrom(element)) continue;
                if (!field.FieldType.IsArray)
                {
                    field.SetValue(component, Make(element, field.Name, go));
                    continue;
                }
                // Arrays get exactly `slots` entries named field_i; with zero slots they are
                // empty.
                Array array = Array.CreateInstance(element, slots);
                for (int i = 0; i < slots; i++) array.SetValue(Make(element, field.Name + "_" + i, go), i);
                field.SetValue(component, array);
            }
        }
        return go;
    }

    private static UnityEngine.Object Make(Type type, string name, GameObject parent)
    {
        // ScriptableObjects are created without a name or a parent, and they keep their field
        // initializers.
        if (typeof(ScriptableObject).IsAssignableFrom(type)) return (UnityEngine.Object)Activator.CreateInstance(type);
        // Blank sprites and clips carry the field name, so Print can show which one an Image
        // holds.
        if (type == typeof(Sprite) || type == typeof(AudioClip))
        {
            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        if (type == typeof(GameObject)) return child;
        if (type == typeof(RectTransform)) return child.transform;
        Component component = child.AddComponent(type);
        // Each Image gets a sprite with the child's name, so it appears on the printed screen.
        if (component is Image image) image.sprite = (Sprite)Make(typeof(Sprite), name, parent);
        return component;
    }
}
