using System;
using System.Collections.Generic;
using UnityEngine;
using EasyMobile;

public class RecordingManager : MonoBehaviour {

    private delegate void MainQueueDelegate();
    private bool enableRecording = true;
    private List<MainQueueDelegate> mainQueue;
    public delegate void SettingsChangedDelegate();

    public SettingsChangedDelegate SettingsChanged;

    private bool hasNewRecording = false;
    private bool deviceCanRecord = false;

    private bool enableFaceCam = false;

    private static RecordingManager _instance = null;
    public static RecordingManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<RecordingManager>();
            }

            return _instance;
        }
    }

	// Use this for initialization
	void Start () {

        DontDestroyOnLoad(gameObject);

        mainQueue = new List<MainQueueDelegate>();
    }

    private void OnDestroy()
    {

    }

    private void PushToMainQueue(MainQueueDelegate operation)
    {
        if (operation != null) mainQueue.Add(operation);
    }

    public bool IsEveryplaySupported()
    {
        return false;
    }

    public bool IsFaceCamSupported()
    {
        return false;
    }

    public bool IsRecordingSupported()
    {
        // We can never record because we don't have Everyplay.
        return false;
    }

    public void ToggleFaceCam()
    {
    }

    private void RequestFaceCamPermission()
    {
    }

        public bool IsFaceCamEnabled()
    {
        return enableFaceCam;
    }

    public void ToggleRecording()
    {
    }

    public bool IsRecordingEnabled()
    {
        return enableRecording;
    }

    public void StartFaceCam()
    {
    }

    private void startFaceCam()
    {

    }

    public void StopFaceCam()
    {
    }

    private void stopFaceCam()
    {
        
    }

    public void StartRecording()
    {
    }

    private void startRecording()
    {

    }

    // Update is called once per frame
    void Update () {
		if (mainQueue.Count > 0)
        {
            foreach (MainQueueDelegate operation in mainQueue)
            {
                operation();
            }

            mainQueue.Clear();
        }
	}

    public void PauseRecording()
    {

    }

    private void pauseRecording()
    {

    }

    public void ResumeRecording()
    {

    }

    private void resumeRecording()
    {

    }

    int lastScore;
    DeathState lastDeath;

    public void StopRecording(int sessionScore, DeathState howDied)
    {

    }

    public bool HasNewRecording()
    {
        return hasNewRecording;
    }

    private void stopRecording()
    {

    }

    public void TakeScreenshot(DeathCamera cam)
    {
        cam.TakeScreenshot();
    }

    public void ShareScreenshot(ShareType shareType = ShareType.GENERAL)
    {
        Camera cam = DeathCamera.Instance.GetComponent<Camera>();
        RenderTexture thisRenderTexture = cam.targetTexture;

        if (thisRenderTexture == null)
        {
            Debug.Log("DeathCamera: target is null!");
            return;
        }

        Texture2D image = new Texture2D(thisRenderTexture.width, thisRenderTexture.height, TextureFormat.ARGB32, true);
        Rect rect = new Rect(0, 0, thisRenderTexture.width, thisRenderTexture.height);

        RenderTexture.active = cam.targetTexture;
        image.ReadPixels(rect, 0, 0);
        image.Apply();
        RenderTexture.active = null;

        string shareUrl = "";
        
#if UNITY_IOS
            shareUrl = "https://itunes.apple.com/us/app/id983925061";
#elif UNITY_ANDROID
            shareUrl = "https://play.google.com/store/apps/details?id=com.garsarel.jurassichopper";
#endif
        MobileNativeShare.ShareTexture2D(image, "Jurassic Hopper", "I scored " + GameData.GetTopScore() + " hops in Jurassic Hopper! Can you beat me?" + Environment.NewLine + "#JurassicHopper" + Environment.NewLine + shareUrl);
        Destroy(image);
    }

}
