// Stand-ins for the outside services the scripts call: the EVP vehicle-physics asset, the
// GameAnalytics SDK, the ConsoliAds ad service and the in-app billing PurchaseHandler. None of them
// reaches a server; each does the little that the game needs to run.
using System;
using UnityEngine;

namespace EVP
{
    /// <summary>Each frame, unless paused or braked, speed moves toward throttle times the top
    /// speed, and the vehicle moves forward by it and turns by steering.</summary>
    public class VehicleController : MonoBehaviour
    {
        public float throttleInput, steerInput, handbrakeInput, speed;
        public float maxSpeed = 10, acceleration = 5, turnRate = 6;

        void Update()
        {
            RigidbodyPause rigidbodyPause = GetComponent<RigidbodyPause>();
            if ((rigidbodyPause != null && rigidbodyPause.pause) || handbrakeInput > 0) return;
            float target = throttleInput * maxSpeed, change = acceleration * Time.deltaTime;
            speed = Math.Abs(target - speed) <= change ? target : speed + Math.Sign(target - speed) * change;
            transform.Rotate(new Vector3(0, steerInput * speed * turnRate * Time.deltaTime, 0));
            transform.position = transform.position + transform.rotation * Vector3.forward * (speed * Time.deltaTime);
        }
    }

    public class RigidbodyPause : MonoBehaviour { public bool pause; }

    public class VehicleCameraController : MonoBehaviour { public Transform target; }
}

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

    /// <summary>Prints each event instead of sending it.</summary>
    public static class GameAnalytics
    {
        public static void Initialize() { Console.WriteLine("GameAnalytics initialized"); }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02)
        {
            Console.WriteLine("GameAnalytics " + status + " " + progression01 + " " + progression02);
        }
    }
}

/// <summary>Ad service, kept across scenes. A rewarded video plays nothing: one frame after it is
/// shown, the completed event is raised as for a video watched to its end.</summary>
public class ConsoliAds : MonoBehaviour
{
    public static ConsoliAds Instance;
    public static event Action onRewardedVideoAdCompletedEvent;
    public string appId;
    int shownAt = -1;

    void Awake()
    {
        if (Instance != null) { Destroy(gameObject); return; }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public string RateUsURL() { return "https://play.google.com/store/apps/details?id=" + appId; }
    public string MoreFunURL() { return "https://play.google.com/store/search?q=pub:" + appId; }
    public void LoadRewarded(int sceneIndex) { }
    public void ShowRewardedVideo(int sceneIndex) { shownAt = Time.frameCount; }

    void Update()
    {
        if (shownAt < 0 || Time.frameCount <= shownAt) return;
        shownAt = -1;
        if (onRewardedVideoAdCompletedEvent != null) onRewardedVideoAdCompletedEvent();
    }
}

/// <summary>In-app billing: every purchase answers unpaid and nothing is stored.</summary>
public class PurchaseHandler : MonoBehaviour
{
    public void Purchase(string item) { Debug.Log("Purchase of " + item + " did not go through"); }
}
