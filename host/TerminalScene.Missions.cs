// The Terminal scene's mission side: job server with generator, title bank, rankings and the
// tutorial mission, the job board window, the mission system, the local file system and the music.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public partial class TerminalScene
{
    /// <summary>
    /// Title of the single tutorial mission that BuildJobServer hands to Job_Tutorials; it is
    /// public, so code outside this class can read it.
    /// </summary>
    public const string TutorialTitle = "Tutorial";

    /// <summary>
    /// BuildJobServer fills in JobServer, LocalFiles and Music, and BuildMissionSystem fills in
    /// MissionSystem; each stays null until its builder has run.
    /// </summary>
    public JobServer JobServer;
    public MissionSystem MissionSystem;
    public InternalFileSystem LocalFiles;
    public MusicPlayer Music;

    /// <summary>
    /// Seven title, description and rank rows for the JobTitleBank. Novice, normal and advanced
    /// have two rows each and expert has one. None is tutorial, because the tutorial job comes only
    /// from Job_Tutorials below.
    /// </summary>
    static readonly (string title, string description, JobRanking rank)[] s_TitleBank =
    {
        ("Courier Intercept", "Read the courier's mail and report the drop point.", JobRanking.novice),
        ("Lost Keycard", "Open the storage door for a client who lost the card.", JobRanking.novice),
        ("Quiet Audit", "Copy the ledger from the accounts PC without a trace.", JobRanking.normal),
        ("Camera Sweep", "Loop the lobby cameras for ten minutes.", JobRanking.normal),
        ("Phone Tap", "Pull the voicemails from the director's phone.", JobRanking.advanced),
        ("Drone Recon", "Fly the site drone over the loading bay.", JobRanking.advanced),
        ("Deep Cover", "Wipe the security logs across three networks.", JobRanking.expert),
    };

    void BuildJobServer()
    {
        GameObject missions = UI("Missions", Canvas);
        // The server is kept in the field and handed to the JobGenerator below, so both refer to
        // the same instance; 40 and 80 are its operator bounds.
        JobServer = Add<JobServer>(UI("JobServer", missions.transform), "m_MinOperators", 40, "m_MaxOperators", 80);

        GameObject generator = UI("JobGenerator", missions.transform);
        List<JobBankEntry> bank = new List<JobBankEntry>();
        foreach (var entry in s_TitleBank)
            bank.Add(new JobBankEntry { m_JobTitle = entry.title, m_JobDescription = entry.description, m_JobRanking = entry.rank });
        Add<JobTitleBank>(generator, "m_JobBankEntries", bank);
        // Minimum ratings rise with rank: tutorial 0, novice 10, normal 25, advanced 50, expert
        // 80. Each range sets only m_MinRating, through Ranking.
        Add<JobRankings>(generator, "m_Tutorial", Ranking(0), "m_Novice", Ranking(10), "m_Normal", Ranking(25),
            "m_Advanced", Ranking(50), "m_Expert", Ranking(80));
        // The tutorial job uses UniqueID 1 and takes its SceneName from SandboxScene.Name, the
        // same name that Scenes.Register registers the sandbox scene under.
        Add<Job_Tutorials>(generator, "m_MissionOne", new JobDetails
        {
            UniqueID = 1,
            m_JobRank = JobRanking.tutorial,
            JobTitle = TutorialTitle,
            JobDescription = "Your first contract: scan the sandbox area, get onto its networks and copy the file the client wants.",
            SceneName = SandboxScene.Name,
            m_SpecialMission = true,
        });
        // Added last on the generator object, after the title bank, rankings and tutorial
        // components it sits beside. It gets the shared server and a count of 12.
        Add<JobGenerator>(generator, "m_JobServer", JobServer, "m_JobsToGenerate", 12);

        LocalFiles = UI("LocalFiles", missions.transform).AddComponent<InternalFileSystem>();

        GameObject music = UI("Music", missions.transform);
        AudioSource source = music.AddComponent<AudioSource>();
        // The AudioSource added on the line above is passed in as MpPlayer, so the player and its
        // source live on the same Music object.
        Music = Add<MusicPlayer>(music, "MpPlayer", source, "Clips", new List<AudioClip>
        {
            new AudioClip("Night Shift", 95f), new AudioClip("Signal Lost", 120f), new AudioClip("Cold Boot", 80f),
        });
    }

    /// <summary>
    /// Builds a range from its minimum alone, and every other field keeps its default; Ranking(25)
    /// gives m_MinRating 25.
    /// </summary>
    static JobRankingRanges Ranking(int min)
    {
        return new JobRankingRanges { m_MinRating = min };
    }

    /// <summary>The job board window: listings, details with Accept and Back, operators online, invalid-privileges screen.</summary>
    void BuildJobBoard()
    {
        Window window = NewWindow("JobBoard", Prefabs, "Job Board", DesktopAppName.JobBoard);
        Transform content = window.WindowContent.transform;
        TextMeshProUGUI operators = Label("OperatorsOnline", content);

        // Pages holds Listings and Details as siblings and is passed to the controller as
        // ContentParent.
        GameObject slider = UI("Pages", content);
        GameObject listing = UI("Listings", slider.transform);
        listing.AddComponent<CanvasGroup>();
        Transform rows = UI("Rows", listing.transform).transform;

        GameObject details = UI("Details", slider.transform);
        details.GetComponent<RectTransform>().sizeDelta = new Vector2(800f, 600f);
        details.AddComponent<CanvasGroup>();
        JobDetailsView view = Add<JobDetailsView>(details, "JobTitle", Label("JobTitle", details.transform),
            "JobDescription", Label("JobDescription", details.transform));
        Button("Accept", details.transform, "Accept", view, "AcceptMission");

        // Created inactive. Its OK button calls SetActive(false) on this same object, so the
        // screen hides itself again.
        GameObject invalid = UI("InvalidPrivileges", content, false);
        Label("Message", invalid.transform, "INVALID PRIVILEGES: your operator rank is too low for this contract.");
        Button("Ok", invalid.transform, "OK", invalid, "SetActive", false);

        JobViewController controller = Add<JobViewController>(window.WindowContent, "JobListings", listing, "JobDetails", details,
            "m_OperatorsOnline", operators, "ContentParent", slider.transform, "m_InvalidScreen", invalid, "FadeTime", 0.4f);
        // Back is wired only after the controller exists, because ReturnFromDetailView is called
        // on that controller; Accept above needs only the details view.
        Button("Back", details.transform, "Back", controller, "ReturnFromDetailView");

        // JobRow builds the row prefab under Prefabs. The listings get it with a one-second
        // polling time and the same controller.
        Add<JobListings>(listing, "JobListingsView", rows, "JobSummaryPrefab", JobRow(), "PollingTime", 1f, "ViewController", controller);

        Set(OS, "JobBoard", window);
        AddWindowPrefab("JobBoard", window);
    }

    /// <summary>One job row: a button showing posted time, title, stars and expiry.</summary>
    JobInfo JobRow()
    {
        GameObject row = UI("JobRow", Prefabs);
        row.AddComponent<Image>();
        Button button = row.AddComponent<Button>();
        GameObject starsGo = UI("Stars", row.transform);
        List<GameObject> stars = new List<GameObject>();
        for (int i = 0; i < 4; i++)
            stars.Add(Label("Star" + (i + 1), starsGo.transform, "*").gameObject);
        StarRanking ranking = Add<StarRanking>(starsGo, "m_Stars", stars);
        GameObject transfer = Label("Transfer", row.transform, "SPECIAL TRANSFER").gameObject;
        transfer.SetActive(false);

        JobInfo info = Add<JobInfo>(row, "RatingText", Label("Rating", row.transform), "m_StarRanking", ranking,
            "TimeStampText", Label("Posted", row.transform), "JobTitleText", Label("Title", row.transform),
            "ExpiryTimeText", Label("Expires", row.transform), "m_TransferText", transfer);
        info.m_AlternateDarkColor = new Color(0.15f, 0.15f, 0.15f, 1f);
        info.m_SpecialColor = new Color(0.6f, 0.45f, 0.1f, 1f);
        // Clicking the row's button calls JobSelected on the row's own JobInfo.
        button.onClick.AddPersistentListener(info, "JobSelected");
        return info;
    }

    void BuildMissionSystem()
    {
        // Transform.Find returns null when the taskbar has no child named JobBoard, and
        // GetComponent would then throw, so the taskbar must be built before this runs.
        MissionSystem = Add<MissionSystem>(UI("MissionSystem", Canvas), "ConsoleBrain", Console, "OS_Ref", OS,
            "m_JobBoardButton", Taskbar.transform.Find("JobBoard").GetComponent<Button>());
    }
}
