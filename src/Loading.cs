/*
 * Drives a loading label that cycles zero to three dots every 0.3 seconds and, once the static
 * next_load_scene is set and 1.2 seconds have passed since Start, begins loading that scene
 * asynchronously a single time. ReleaseLoadingUI destroys the separate loading UI root found at
 * Start.
 */
using UnityEngine;
using System;

public class Loading : MonoBehaviour
{
    private float load_start_time;
    private float time_delta;
	public static GameObject loading_ui_root;
    private int loading_cnt;
    private bool start_load;
    public static string next_load_scene;

	void Start ()
	{
        load_start_time = Time.time;
        time_delta = 0;
        loading_cnt = 0;
        start_load = false;
		
		// Seek object which name is "LoadingUI_ROOT".
        loading_ui_root = GameObject.Find("LoadingUI_ROOT");
        Time.timeScale = 1;
	}
	
	void Update ()
	{
        time_delta += Time.deltaTime;
		// Schedule of tasks.
		// Determines whether or not expire.
        if (time_delta > 0.3f)
        {
            time_delta = 0;

            // Index starting from zero.
            string text = "努力加载中 ";
            for(int i = 0; i < loading_cnt; i++)
            {
                text += ".";
            }
			// gameObject is a Actor which is own the Loading Script.
            gameObject.GetComponent<UILabel>().text = text;
            // Wraps 0, 1, 2, 3 back to 0, so the text grows by one dot per tick and resets after
            // three.
            loading_cnt = (loading_cnt + 1) % 4;

            if (!start_load)
            {
                CheckLoadScene();
            }
        }
	}
	
    private void CheckLoadScene()
    {
        if(next_load_scene == null || next_load_scene.Length < 1)
        {
            return;
        }
        // Only checked on a 0.3 second tick, so the load starts on the first tick at or after 1.2
        // seconds.
        if (Time.time - load_start_time >= 1.2f)
        {
            start_load = true;
            GC.Collect();
            GlobalFunctions.Log("LoadLevelAsync: " + next_load_scene);
            Application.LoadLevelAsync(next_load_scene);
        }
    }

	public static void ReleaseLoadingUI()
	{
		if(loading_ui_root != null)
		{
			UnityEngine.Object.Destroy(loading_ui_root);
			loading_ui_root = null;
		}
	}
}
