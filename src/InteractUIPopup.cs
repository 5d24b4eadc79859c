using TMPro;
using UnityEngine;

public class InteractUIPopup : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text;
    private RectTransform rectTransform;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Interactables passes only the key name, such as E for KeyCode.E, so there the font size is
    /// always 1.
    /// </summary>
    public void SetInteractUIText(string uiText, float fontSize = 1)
    {
        text.text = uiText;
        text.fontSize = fontSize;
    }
}
