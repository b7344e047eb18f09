/*
 * Runs the end-of-level screen. setScore records level progress, shows the score, adds it to a
 * cumulative leaderboard on mobile, and submits it as a new high score when it ties or beats the
 * stored one. The leaderboard calls are asynchronous, and their callbacks play a happy or error
 * sound, updating stored values only on success. While the high-score submission is pending,
 * Update animates the dots after "Submitting score". Start hides the menu item and button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;


public class showCompleteMenu : MonoBehaviour
{

    public GameObject menuItem;
    public GameObject menuButton;
    public Text t;
    public Text q;

    public GameObject showScoreBoard;

    public AudioSource aSource;
    public AudioClip happySound;
    public AudioClip sadSound;
    public AudioClip errorSound;

    private long s;
    private float dTime;

    public void Start()
    {



        menuItem.SetActive(false);
        menuButton.SetActive(false);
    }

    private bool submittingScore;
    public void Update()
    {
        if (submittingScore)
        {
            // Whole seconds waited, modulo 10, pick the dot count. Seconds 0, 1 and 2 show 1, 2
            // and 3 dots, and the cycle restarts at 3, 6 and 9, so seconds 9 and 10 both show one
            // dot.
            int z = (int)dTime % 10;


            if (z == 0 || z == 3 || z == 6 || z == 9)
            {
                q.text = "Submitting score.";
            }
            else if (z == 1 || z == 4 || z == 7)
            {
                q.text = "Submitting score..";
            }
            else
            {
                q.text = "Submitting score...";
            }
            dTime += Time.deltaTime;
        }

    }

    public void setScore(long l)
    {
        // The level is the scene index minus 2. For example, scene 5 gives level 3 and stores 4,
        // but only if the stored level was 3 or less.
        int level = Application.loadedLevel - 2;

        if (level >= PlayerPrefs.GetInt("level", 1))
        {
            PlayerPrefs.SetInt("level", level + 1);
        }



        q.text = string.Empty;
        t.text = "Score: " + l;

        // long.Parse throws if the stored high score text is not a number.
        long h = long.Parse(PlayerPrefs.GetString("high", "0"));

        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            long w = long.Parse(PlayerPrefs.GetString("cumScore", "0"));

            // The cumulative total runs only on iOS and Android, each with its own leaderboard ID.
            string cumulativeLeaderboard = Application.platform == RuntimePlatform.IPhonePlayer ? "ragdollpushcumulitiveleaderboard" : "YOUR_GPGS_CUMULATIVE_LEADERBOARD_ID";

            // A stored total of 0 means none is known locally, so this user's previous total is
            // fetched from the leaderboard first.
            if (w == 0 && Social.localUser.authenticated)
            {
                string userId = Social.localUser.id;
                long dledPrev = 0;
                Social.LoadScores(cumulativeLeaderboard, delegate (IScore[] scores)
                {

                    // dledPrev stays 0 when this user has no entry among the loaded scores.
                    if (scores.Length > 0)
                    {
                        foreach (IScore s in scores)
                        {
                            if (userId == s.userID)
                            {
                                dledPrev = s.value;
                                break;
                            }
                        }

                        w = dledPrev;
                    }

                    // With no previous total found, the local high score seeds the total. For
                    // example, a high score of 500 plus a score of 120 reports 620.
                    if (dledPrev == 0)
                    {
                        w = h;
                    }

                    w += l;

                    Social.ReportScore(w, cumulativeLeaderboard, delegate (bool success)
                    {
                        if (success)
                        {
                            // The total is stored only after a successful report, so a failed
                            // report leaves the next run starting from the old total.
                            PlayerPrefs.SetString("cumScore", w + string.Empty);
                            aSource.PlayOneShot(happySound, 0.7f);
                        }
                        else
                        {
                            aSource.PlayOneShot(errorSound, 0.7f);
                        }

                    });


                });
            }
            else if (Social.localUser.authenticated)
            {
                // The total is already known locally, so this score is added to it directly.
                w += l;

                Social.ReportScore(w, cumulativeLeaderboard, delegate (bool success)
                {
                    if (success)
                    {
                        PlayerPrefs.SetString("cumScore", w + string.Empty);
                        aSource.PlayOneShot(happySound, 0.7f);
                    }
                    else
                    {
                        aSource.PlayOneShot(errorSound, 0.7f);
                    }

                });
            }
        }

        // A lower score is not submitted, but a tie falls through to the else branch and is
        // submitted as a high score.
        if (h > l)
        {
            q.text = "Hi Score: " + h;
            aSource.PlayOneShot(sadSound, 0.7f);
            if (Social.localUser.authenticated)
            {
                showScoreBoard.SetActive(true);
            }
        }
        else
        {
            if (!Social.localUser.authenticated)
            {
                q.text = "Offline Mode\nScore not saved";
            }
            else
            {
                submittingScore = true;
                q.text = "Submitting score...";
                string leaderboardName = string.Empty;
                if (Application.platform == RuntimePlatform.Android)
                {
                    leaderboardName = GPGSIds.leaderboard_ragdoll_push_leaderboard;
                }
                else
                {
                    leaderboardName = "ragdollpushleaderboard";
                }

                // The high score is stored only if the report succeeds. Either outcome ends the
                // dot animation and shows the scoreboard button.
                Social.ReportScore(l, leaderboardName, delegate (bool success)
                {
                    submittingScore = false;
                    if (success)
                    {
                        q.text = "Score Saved\nand Submitted!";
                        PlayerPrefs.SetString("high", l + string.Empty);
                        aSource.PlayOneShot(happySound, 0.7f);
                    }
                    else
                    {
                        q.text = "Submit Fail :(\nScore not saved";
                        aSource.PlayOneShot(errorSound, 0.7f);
                    }

                    showScoreBoard.SetActive(true);

                });
            }
        }
    }





}
