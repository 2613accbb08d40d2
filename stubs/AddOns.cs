// Stand-ins for the engine add-ons that the scripts call, keeping what the scripts set:
// - CnControls.CnInputManager: the touch joystick; GetAxis returns the value last set with SetAxis.
// - RCC_Settings, RCC_CarControllerV3, RCC_Camera: the car-controller add-on's settings, car and camera.
// - iTween: the tween add-on's camera fade; CameraFadeTo sets the screen fade to the "amount" asked.
// - CompleteProject.CameraFollow: the camera that follows its target.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }
}

namespace CompleteProject
{
    public class CameraFollow : MonoBehaviour
    {
        public Transform target;
    }
}

public class RCC_Settings
{
    public static RCC_Settings instance = new RCC_Settings();
    public static RCC_Settings Instance => instance;

    public string verticalInput = "Vertical";
    public bool useSteeringWheelForSteering;
    public bool useAccelerometerForSteering;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float maxspeed = 220f;
}

public class RCC_Camera : MonoBehaviour
{
    public GameObject playerCar;
    public float TPSDistance = 6f;
    public float TPSHeight = 2f;

    public void SetPlayerCar(GameObject player) => playerCar = player;
}

public class iTween
{
    public static float cameraFade;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void CameraFadeAdd() { }
    public static void CameraFadeTo(Hashtable args) => cameraFade = Convert.ToSingle(args["amount"]);
}
