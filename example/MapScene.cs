using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part for the city map button: a locked button whose first child flashes the map.
/// </summary>
public class MapScene
{
    public GameObject lockObj;
    public Button button;
    public Animator flash;

    /// <summary>Builds the button inactive, wires it, then activates it.</summary>
    public static MapScene Build()
    {
        MapScene scene = new MapScene();
        GameObject buttonObj = new GameObject("CityMapButton");
        buttonObj.SetActive(false);
        GameObject flashObj = new GameObject("MapFlash");
        flashObj.transform.SetParent(buttonObj.transform);
        scene.flash = flashObj.AddComponent<Animator>();
        scene.lockObj = new GameObject("Lock");
        scene.button = buttonObj.AddComponent<Button>();
        scene.button.interactable = false;
        buttonObj.AddComponent<City_MAP_active>().lockki = scene.lockObj;
        buttonObj.SetActive(true);
        return scene;
    }

    public override string ToString()
    {
        return "city map button: lock shown " + lockObj.activeSelf + ", interactable " + button.interactable + ", flashMap " + flash.GetBool("flashMap");
    }
}
