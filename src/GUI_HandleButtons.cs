/*
 * Each time this is enabled, the start button is shown and the reset button hidden. The retry
 * button is left unchanged.
 */
using UnityEngine;

public class GUI_HandleButtons : MonoBehaviour
{
	public GameObject startButton;
	public GameObject retryButton;
	public GameObject resetButton;

    void OnEnable()
    {
        startButton.SetActive(true);
        resetButton.SetActive(false);
    }
}
