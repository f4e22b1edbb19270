/*
 * Sets the same string on both text meshes, so myText and myTextBlack always show identical text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChangeText : MonoBehaviour
{
    public TextMeshPro myText;
    public TextMeshPro myTextBlack;

    public void NewText(string text)
    {
        myText.text = text;
        myTextBlack.text = text;
    }
}
