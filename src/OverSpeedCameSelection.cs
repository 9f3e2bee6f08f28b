/*
 * In level 0, Start picks the first active car of three, and each frame Update copies one of that
 * car's child positions into GameConstants.carPosition. While GameConstants.overSpeed is set, the
 * car's currentPoint waypoint index chooses one of six cameras, whose SmoothLookAt is aimed at the
 * car while the other five are switched off. Once the car is past every listed range, the
 * "Levelobjective" object is inactive and count is zero, the sequence ends: the car slows, the
 * flags clear, the UI returns and count goes up. In any other level, Update only keeps hud and
 * panel active.
 */
using UnityEngine;

/// <summary>
/// Manages the cameras for traffic cars.
/// </summary>
public class OverSpeedCameSelection : MonoBehaviour
{

    private GameObject objDialogue;
    public GameObject[] cam;
    public hoMove[] car;
    private hoMove currentCar;

    public GameObject hud;
    public GameObject panel;

    /// <summary>
    /// car[0], car[1] and car[2] are checked in that order and the first active one wins. If none
    /// is active, currentCar stays null, and Update reads it every frame in level 0.
    /// </summary>
    void Start()
    {
        if (GameConstants.levelNo == 0)
        {
            if (car[0].isActiveAndEnabled)
            {
                currentCar = car[0];
            }
            else if (car[1].isActiveAndEnabled)
            {
                currentCar = car[1];
            }
            else if (car[2].isActiveAndEnabled)
            {
                currentCar = car[2];
            }
            // The lookup is by name and runs only in level 0. If no object has that name,
            // objDialogue stays null and the ending branch can never run.
            objDialogue = GameObject.Find("Levelobjective");
        }
    }

    void Update()
    {
        if (GameConstants.levelNo == 0)
        {
            // GetChild(2) is the third child in the car's hierarchy, so the car needs at least
            // three children.
            GameConstants.carPosition = currentCar.transform.GetChild(2).position;
        }
        if (GameConstants.overSpeed && GameConstants.levelNo == 0)
        {
            // The hud is hidden only while count is zero, so once the sequence has ended it stays
            // visible.
            if (GameConstants.count == 0)
            {
                hud.SetActive(false);
            }
            panel.SetActive(false);
            // The tests run in order and the first match wins. For example, currentPoint 33 falls
            // in 32–34 and selects cam[0]. Points such as 7, 12, 31 or 45 match no range and fall
            // through to the ending branch.
            if (currentCar.currentPoint <= 6 || (currentCar.currentPoint >= 32 && currentCar.currentPoint <= 34) || (currentCar.currentPoint >= 53 && currentCar.currentPoint <= 56))
            {
                // The speed is raised to 300 only while laser is false, and the ending branch
                // resets laser to false.
                if (GameConstants.laser == false)
                {
                    currentCar.ChangeSpeed(300f);
                }
                cam[0].SetActive(true);
                cam[0].GetComponent<SmoothLookAt>().target = currentCar.transform;
                cam[1].SetActive(false);
                cam[2].SetActive(false);
                cam[3].SetActive(false);
                cam[4].SetActive(false);
                cam[5].SetActive(false);
            }
            else if ((currentCar.currentPoint >= 8 && currentCar.currentPoint <= 9) || (currentCar.currentPoint >= 24 && currentCar.currentPoint <= 26) || (currentCar.currentPoint >= 36 && currentCar.currentPoint <= 37))
            {
                if (GameConstants.laser == false)
                {
                    currentCar.ChangeSpeed(300f);
                }
                cam[1].SetActive(true);
                cam[1].GetComponent<SmoothLookAt>().target = currentCar.transform;
                cam[0].SetActive(false);
                cam[2].SetActive(false);
                cam[3].SetActive(false);
                cam[4].SetActive(false);
                cam[5].SetActive(false);
            }
            else if (currentCar.currentPoint == 11 || (currentCar.currentPoint >= 50 && currentCar.currentPoint <= 51))
            {
                if (GameConstants.laser == false)
                {
                    currentCar.ChangeSpeed(300f);
                }
                cam[2].SetActive(true);
                cam[2].GetComponent<SmoothLookAt>().target = currentCar.transform;
                cam[0].SetActive(false);
                cam[1].SetActive(false);
                cam[3].SetActive(false);
                cam[4].SetActive(false);
                cam[5].SetActive(false);
            }
            else if ((currentCar.currentPoint >= 13 && currentCar.currentPoint <= 22) ||
                (currentCar.currentPoint >= 39 && currentCar.currentPoint <= 43))
            {
                if (GameConstants.laser == false)
                {
                    currentCar.ChangeSpeed(300f);
                }
                cam[3].SetActive(true);
                cam[3].GetComponent<SmoothLookAt>().target = currentCar.transform;
                cam[0].SetActive(false);
                cam[1].SetActive(false);
                cam[2].SetActive(false);
                cam[4].SetActive(false);
                cam[5].SetActive(false);
            }
            else if (currentCar.currentPoint >= 46 && currentCar.currentPoint <= 48)
            {
                if (GameConstants.laser == false)
                {
                    currentCar.ChangeSpeed(300f);
                }
                cam[4].SetActive(true);
                cam[4].GetComponent<SmoothLookAt>().target = currentCar.transform;
                cam[0].SetActive(false);
                cam[1].SetActive(false);
                cam[2].SetActive(false);
                cam[3].SetActive(false);
                cam[5].SetActive(false);
            }
            else if (currentCar.currentPoint >= 28 && currentCar.currentPoint <= 30)
            {
                if (GameConstants.laser == false)
                {
                    currentCar.ChangeSpeed(300f);
                }
                cam[5].SetActive(true);
                cam[5].GetComponent<SmoothLookAt>().target = currentCar.transform;
                cam[0].SetActive(false);
                cam[1].SetActive(false);
                cam[2].SetActive(false);
                cam[3].SetActive(false);
                cam[4].SetActive(false);
            }
            else if (objDialogue != null && !objDialogue.activeInHierarchy && GameConstants.count == 0)
            {
                currentCar.ChangeSpeed(50f);

                GameConstants.overSpeed = false;
                // GetChild(6) needs the car to have at least seven children.
                currentCar.transform.GetChild(6).gameObject.SetActive(true);
                cam[0].SetActive(false);
                cam[1].SetActive(false);
                cam[2].SetActive(false);
                cam[3].SetActive(false);
                cam[4].SetActive(false);
                cam[5].SetActive(false);
                // Raising count keeps this branch, and the hud hiding above, from running again
                // unless count is reset to zero.
                GameConstants.count++;
                hud.SetActive(true);
                panel.SetActive(true);
                GameConstants.laser = false;
            }
        }
        else if (GameConstants.levelNo != 0)
        {
            hud.SetActive(true);
            panel.SetActive(true);
        }
    }
}
