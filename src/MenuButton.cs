using UnityEngine;
using UnityEngine.UI;

public class MenuButton : MonoBehaviour
{
    private Button m_ButtonRef;
    private bool m_MouseOver;
    // Start is called before the first frame update
    void Start()
    {
        m_MouseOver = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Called repeatedly while the pointer stays over. The flag limits the hover sound to once per
    /// entry until OnMouseExit.
    /// </summary>
    public void OnMouseOver()
    {
        if (!m_MouseOver)
        {
            m_MouseOver = true;
            AudioManager.instance.Play("MenuHover");
        }
    }

    public void OnMouseExit()
    {
        m_MouseOver = false;
    }

    public void OnClick()
    {
        AudioManager.instance.Play("MenuClick");
    }
}
