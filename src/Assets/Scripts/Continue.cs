using UnityEngine;
using UnityEngine.UI;

public class Continue : MonoBehaviour
{
    public Button continueButton;
    private GameManager gamemanager;

    // Start is called before the first frame update
    void Start()
    {
        gamemanager = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Level 0 means there is no saved progress (StartGame and ResetGame set it), so the button
        // stays disabled.
        if (gamemanager.level == 0)
        {
            continueButton.interactable = false;
        }
        else
        {
            continueButton.interactable = true;
        }
    }
}
