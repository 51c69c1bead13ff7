/*
 * Editor-only capture tool that lives across scene loads. The "c" key saves one numbered
 * screenshot to the working directory. The "r" key toggles recording. While recording,
 * startRecoring steps from 0 (idle) to 1 (set up) to 2 (active). Setup fixes the capture frame
 * rate and creates a per-take folder, and every frame is then saved as a PNG. The take number is
 * kept in PlayerPrefs so each recording session gets a new folder.
 */
using System;

[Serializable()]
public class MovieCapture : UnityEngine.MonoBehaviour
{
    private string folderName;
    private string realFolder;
    private int frameRate;
    public bool recording;
    private int startRecoring;
    private int take;
    private int count;

    public MovieCapture()
    {
        folderName = "FOTONICA_OUYATrailer_take";
        realFolder = string.Empty;
        frameRate = 25;
        count = 1;
    }

    public virtual void Awake()
    {
        // Keeping the object alive across scene loads lets a recording continue through level
        // changes.
        UnityEngine.Object.DontDestroyOnLoad(this.transform.gameObject);
        take = UnityEngine.PlayerPrefs.GetInt("take", 0);
    }

    public virtual void Update()
    {
        if (UnityEngine.Application.isEditor)
        {
            if (UnityEngine.Input.GetKeyDown("c"))
            {
                string text = System.IO.Directory.GetCurrentDirectory() + "/";
                string shottarget = string.Format("{0}/FOTONICA_OUYA" + count + ".png", text);
                UnityEngine.Application.CaptureScreenshot(shottarget);
                // count is not persisted, so single screenshots restart at 1 each session and
                // overwrite earlier files with the same number.
                this.count ++;
            }
            
            if (UnityEngine.Input.GetKeyDown("r"))
            {
                this.recording =! this.recording;
                if (this.recording)
                {
                    // The take is incremented and saved before setup at startRecoring 1 reads it
                    // back from PlayerPrefs, so the new folder uses the new number.
                    take ++;
                    UnityEngine.PlayerPrefs.SetInt("take", take);
                }
            }
            
            if (this.recording)
            {
                if (this.startRecoring == 0)
                {
                    this.startRecoring = 1;
                }
            }
            
            if (!this.recording)
            {
                if (this.startRecoring == 2)
                {
                    this.startRecoring = 0;
                    // Setting captureFramerate to 0 returns game time to real time once recording
                    // stops.
                    UnityEngine.Time.captureFramerate = 0;
                }
            }
            
            if (this.startRecoring == 1)
            {
                // A captureFramerate of 25 makes each frame advance game time by exactly 1/25 s,
                // however long saving the PNG takes.
                UnityEngine.Time.captureFramerate = this.frameRate;
                this.realFolder = System.IO.Directory.GetCurrentDirectory() + "/" + this.folderName + UnityEngine.PlayerPrefs.GetInt("take", 0);
                System.IO.Directory.CreateDirectory(this.realFolder);
                this.startRecoring = 2;
            }
            
            if (this.recording)
            {
                if (UnityEngine.Screen.height != 720)
                {
                    // Recording forces a 1280x720 window. When recording stops, the next block
                    // switches back to fullscreen.
                    UnityEngine.Screen.SetResolution(1280, 720, false, 60);
                }
            }
            
            if ((!this.recording))
            {
                if ((!UnityEngine.Screen.fullScreen))
                {
                    UnityEngine.Screen.fullScreen = true;
                }
            }
            
            if (this.recording)
            {
                // {1:D04} zero-pads the frame count: frame 37 of take 3 becomes "0037
                // shotFOTONICA_take3.png" inside realFolder.
                string shottarget = string.Format("{0}/{1:D04} shotFOTONICA" + "_take" + take.ToString() + ".png", this.realFolder, UnityEngine.Time.frameCount);
                UnityEngine.Application.CaptureScreenshot(shottarget);
            }
        }
    }

    public virtual void Main()
    {
    }

}
