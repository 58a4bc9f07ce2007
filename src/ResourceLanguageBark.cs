/*
 * Switches one UI element between Russian and English content. When both sprites are assigned,
 * changeLanguage swaps the sprite of the Image on the same GameObject. Otherwise it writes the
 * matching string to that object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResourceLanguageBark : MonoBehaviour {
    public enum listOfLanguage { Russian, English }
    
    public Sprite rusSprite;
    public Sprite engSprite;

    public string rusText;
    public string engText;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void changeLanguage(listOfLanguage language)
    {
        switch (language)
        {
            case listOfLanguage.Russian:
                // The sprite path needs both sprites to be set. If only one is assigned, the
                // object falls back to text and must have a Text component.
                if (rusSprite != null && engSprite != null)
                {
                    GetComponent<Image>().sprite = rusSprite;
                }
                else
                {
                    GetComponent<Text>().text = rusText;
                }

                break;
            case listOfLanguage.English:
                if (rusSprite != null && engSprite != null)
                {
                    GetComponent<Image>().sprite = engSprite;
                }
                else
                {
                    GetComponent<Text>().text = engText;
                }
                break;
        }
    }


}
