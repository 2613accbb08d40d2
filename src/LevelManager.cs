/*
 * Builds the gameplay scene from values held in GameConstants. The active level number picks which
 * level object and start point to use, and the active character picks which player car to switch
 * on. When testMode is set, Awake can overwrite those shared values from inspector fields. Start
 * then calls loadLevel. For levels 1 to 9, loadLevel calls selectCar to enable the car, store it
 * on the GamePlayManager and point the RCC_Camera at it. It then shows the objective and moves the
 * car onto the level's start point. Each level and car lookup uses the stored number minus one as
 * its array index.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {
    /// <summary>
    /// When true, Awake copies level, character and the two car limits below into GameConstants, so
    /// the scene can be started directly with a chosen setup.
    /// </summary>
    public bool testMode;
    /// <summary>
    /// Level and character are 1-based numbers, and they are read only when testMode is on.
    /// </summary>
    public int level=1;
    public int character=1;

    public GamePlayManager gpm;
    /// <summary>
    /// Indexed by level number minus one, so entry 0 is level 1. loadLevel reaches up to index 29
    /// for level 30, so this array and startingPoints need 30 entries for every level to load.
    /// </summary>
    public GameObject[] levels;
    /// <summary>
    /// The position and rotation of each entry become the player car's spawn pose for the matching
    /// level.
    /// </summary>
    public GameObject[] startingPoints;
    /// <summary>
    /// Indexed by character number minus one; selectCar handles characters 1 to 4 only.
    /// </summary>
    public GameObject[] playerCars;
    /// <summary>
    /// selectCar picks from the first three entries only.
    /// </summary>
    public Material[] skyBox;
    public GameObject[] enemyCars;
    /// <summary>
    /// The police and swat limits are taken from these only in test mode; otherwise GameConstants
    /// keeps whatever values it already holds.
    /// </summary>
    public int maxPoliceCar;
    public int maxSwatCar;
    

    void Awake() {
        // Awake runs before any Start in the scene, so test values are already in GameConstants
        // when loadLevel reads them during Start.
        if (testMode) {
            GameConstants.activeLevel=level;
            GameConstants.activeCharacter=character;
            GameConstants.policeCarMax=maxPoliceCar;
            GameConstants.swatCarMax=maxSwatCar;
        }
    }

    // Use this for initialization
    void Start () {
        // Loads the level once the scene starts, after Awake has applied any test overrides.
        loadLevel();
    }

    /// <summary>
    /// Activates the car for GameConstants.activeCharacter, stores it as gpm.player and hands it to
    /// the RCC_Camera on gpm.mainCam. For a character outside 1 to 4, no car is enabled and
    /// gpm.player keeps its previous value.
    /// </summary>
    public void selectCar() {
        // Random.Range with integer bounds excludes the upper bound, so this picks skyBox[0], [1]
        // or [2]; for example, a roll of 2 gives the third material.
        RenderSettings.skybox = skyBox[Random.Range(0, 3)];
        // Example: activeCharacter 3 matches case 3, which enables playerCars[2] and makes it the
        // camera's target.
        switch (GameConstants.activeCharacter) {
            case 1:
                playerCars[0].SetActive(true);
                gpm.player=playerCars[0];
                gpm.mainCam.GetComponent<RCC_Camera>().SetPlayerCar(gpm.player);
                break;
            case 2:
                playerCars[1].SetActive(true);
                gpm.player=playerCars[1];
                gpm.mainCam.GetComponent<RCC_Camera>().SetPlayerCar(gpm.player);
                break;
            case 3:
                playerCars[2].SetActive(true);
                gpm.player=playerCars[2];
                gpm.mainCam.GetComponent<RCC_Camera>().SetPlayerCar(gpm.player);
                break;
            case 4:
                playerCars[3].SetActive(true);
                gpm.player=playerCars[3];
                gpm.mainCam.GetComponent<RCC_Camera>().SetPlayerCar(gpm.player);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Enables the level object for GameConstants.activeLevel and places gpm.player at that level's
    /// start point, copying both position and rotation. Levels 1 to 9 also choose the car and show
    /// the objective text. Levels 10 to 30 skip both steps, so they rely on gpm.player already
    /// being set. Any other number leaves the scene with no level enabled.
    /// </summary>
    public void loadLevel() {
        // Example: activeLevel 4 enables levels[3], calls selectCar, shows the objective and moves
        // the car to startingPoints[3].
        switch (GameConstants.activeLevel) {
            case 1:
                levels[0].SetActive(true);
                // selectCar must run before the two transform lines because it is what assigns
                // gpm.player; moving first would act on whatever gpm.player held before.
                selectCar();
                gpm.dialogScript.showObjectiveBox("Win the Race By Destroying Enemy Cars");
                // Both position and rotation are copied, so the car starts facing the same way as
                // its start point.
                gpm.player.transform.position=startingPoints[0].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[0].gameObject.transform.rotation;
                break;
            case 2:
                levels[1].SetActive(true);
                selectCar();
                gpm.dialogScript.showObjectiveBox("Win the Race By Destroying Enemy Cars");
                gpm.player.transform.position=startingPoints[1].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[1].gameObject.transform.rotation;
                break;
            case 3:
                levels[2].SetActive(true);
                selectCar();
                gpm.dialogScript.showObjectiveBox("Win the Race By Destroying Enemy Cars");
                gpm.player.transform.position=startingPoints[2].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[2].gameObject.transform.rotation;
                break;
            case 4:
                levels[3].SetActive(true);
                selectCar();
                gpm.dialogScript.showObjectiveBox("Win the Race By Destroying Enemy Cars");
                gpm.player.transform.position=startingPoints[3].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[3].gameObject.transform.rotation;
                break;
            case 5:
                levels[4].SetActive(true);
                selectCar();
                gpm.dialogScript.showObjectiveBox("Win the Race By Destroying Enemy Cars");
                gpm.player.transform.position=startingPoints[4].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[4].gameObject.transform.rotation;
                break;
            case 6:
                levels[5].SetActive(true);
                selectCar();
                gpm.dialogScript.showObjectiveBox("Win the Race By Destroying Enemy Cars");
                gpm.player.transform.position=startingPoints[5].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[5].gameObject.transform.rotation;
                break;
            case 7:
                levels[6].SetActive(true);
                selectCar();
                gpm.dialogScript.showObjectiveBox("Win the Race By Destroying Enemy Cars");
                gpm.player.transform.position=startingPoints[6].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[6].gameObject.transform.rotation;
                break;
            case 8:
                levels[7].SetActive(true);
                selectCar();
                gpm.dialogScript.showObjectiveBox("Win the Race By Destroying Enemy Cars");
                gpm.player.transform.position=startingPoints[7].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[7].gameObject.transform.rotation;
                break;
            case 9:
                levels[8].SetActive(true);
                selectCar();
                gpm.dialogScript.showObjectiveBox("Win the Race By Destroying Enemy Cars");
                gpm.player.transform.position=startingPoints[8].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[8].gameObject.transform.rotation;
                break;
            case 10:
                // From level 10 on, only the level object and the spawn pose are set, with no
                // selectCar call and no objective box.
                levels[9].SetActive(true);
                gpm.player.transform.position=startingPoints[9].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[9].gameObject.transform.rotation;
                break;
            case 11:
                levels[10].SetActive(true);
                gpm.player.transform.position=startingPoints[10].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[10].gameObject.transform.rotation;
                break;
            case 12:
                levels[11].SetActive(true);
                gpm.player.transform.position=startingPoints[11].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[11].gameObject.transform.rotation;
                break;
            case 13:
                levels[12].SetActive(true);
                gpm.player.transform.position=startingPoints[12].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[12].gameObject.transform.rotation;
                break;
            case 14:
                levels[13].SetActive(true);
                gpm.player.transform.position=startingPoints[13].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[13].gameObject.transform.rotation;
                break;
            case 15:
                levels[14].SetActive(true);
                gpm.player.transform.position=startingPoints[14].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[14].gameObject.transform.rotation;
                break;
            case 16:
                levels[15].SetActive(true);
                gpm.player.transform.position=startingPoints[15].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[15].gameObject.transform.rotation;
                break;
            case 17:
                levels[16].SetActive(true);
                gpm.player.transform.position=startingPoints[16].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[16].gameObject.transform.rotation;
                break;
            case 18:
                levels[17].SetActive(true);
                gpm.player.transform.position=startingPoints[17].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[17].gameObject.transform.rotation;
                break;
            case 19:
                levels[18].SetActive(true);
                gpm.player.transform.position=startingPoints[18].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[18].gameObject.transform.rotation;
                break;
            case 20:
                levels[19].SetActive(true);
                gpm.player.transform.position=startingPoints[19].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[19].gameObject.transform.rotation;
                break;
            case 21:
                levels[20].SetActive(true);
                gpm.player.transform.position=startingPoints[20].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[20].gameObject.transform.rotation;
                break;
            case 22:
                levels[21].SetActive(true);
                gpm.player.transform.position=startingPoints[21].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[21].gameObject.transform.rotation;
                break;
            case 23:
                levels[22].SetActive(true);
                gpm.player.transform.position=startingPoints[22].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[22].gameObject.transform.rotation;
                break;
            case 24:
                levels[23].SetActive(true);
                gpm.player.transform.position=startingPoints[23].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[23].gameObject.transform.rotation;
                break;
            case 25:
                levels[24].SetActive(true);
                gpm.player.transform.position=startingPoints[24].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[24].gameObject.transform.rotation;
                break;
            case 26:
                levels[25].SetActive(true);
                gpm.player.transform.position=startingPoints[25].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[25].gameObject.transform.rotation;
                break;
            case 27:
                levels[26].SetActive(true);
                gpm.player.transform.position=startingPoints[26].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[26].gameObject.transform.rotation;
                break;
            case 28:
                levels[27].SetActive(true);
                gpm.player.transform.position=startingPoints[27].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[27].gameObject.transform.rotation;
                break;
            case 29:
                levels[28].SetActive(true);
                gpm.player.transform.position=startingPoints[28].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[28].gameObject.transform.rotation;
                break;
            case 30:
                levels[29].SetActive(true);
                gpm.player.transform.position=startingPoints[29].gameObject.transform.position;
                gpm.player.transform.rotation = startingPoints[29].gameObject.transform.rotation;
                break;
            // An activeLevel of 0, a negative value or a value above 30 matches nothing, so no
            // level is enabled and the player isn't moved.
            default:
                break;
        }
    }

    /// <summary>
    /// Passes a fixed duration of 1.5 to gpm.fadeIn.
    /// </summary>
    public void fade() {
        gpm.fadeIn(1.5f);
    }

    /// <summary>
    /// Writes fixed third-person distance and height values into the camera component on
    /// gpm.mainCam and changes no other setting.
    /// </summary>
    public void changeControls() {
        gpm.mainCam.GetComponent<RCC_Camera>().TPSDistance=8.1f;
        gpm.mainCam.GetComponent<RCC_Camera>().TPSHeight=5.5f;

    }
}
