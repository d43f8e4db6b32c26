/*
 * Copies ControlClick.fillAmount to this object's Image fill every frame, starting full.
 */
using UnityEngine;
using UnityEngine.UI;


public class ProgressBar : MonoBehaviour
{
    private Image image;

    void Start()
    {
        image = this.gameObject.GetComponent<Image>();
        image.fillAmount = 1f;
    }

    void Update()
    {
        image.fillAmount = ControlClick.fillAmount;
    }

}
