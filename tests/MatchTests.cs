/*
 * Plays whole matches through Play and checks the player's side of the game: teams built from
 * saved preferences, movement keys and touches, firing, damage, scoring and respawn, extras bought
 * with kills, the end of a match, the HUD, the camera and weapon choice. Me, Clip and Score look
 * their objects up on every access, so they follow whichever scene is loaded. Most tests call
 * StillBots right after StartMatch so only the player acts; screen assertions search the text that
 * the screen command prints.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests : Play
{
    static GameObject Me { get { return GameObject.Find("MySoldier"); } }
    static bullet Clip { get { return Me.GetComponent<Shooting>().myBullet.GetComponent<bullet>(); } }
    static camera Score { get { return Of<camera>("Main Camera"); } }

    [Fact]
    public void MatchStartBuildsBothTeamsFromTheSavedChoices()
    {
        StartMatch();
        GameObject[] terrorists = GameObject.FindGameObjectsWithTag("Terrorist");
        // Sequences are compared, so the order in which the scene returns the terrorists matters
        // as well as their names.
        Assert.Equal(new[] { "Ramon", "Carlos", "Muhdi", "Mio" }, terrorists.Select(t => t.name));
        // The second terrorist starts at (17.5,0,72) facing yaw 180, compared to two decimal
        // places.
        Assert.Equal(new Vector3(17.5f, 0, 72), terrorists[1].transform.position);
        Assert.Equal(180f, terrorists[1].transform.rotation.eulerAngles.y, 2);
        Assert.Equal("Soldier_D_1024_alt", terrorists[0].transform.FindChild("swat_Military_Male_Lod_1").renderer.material.mainTexture.name);
        Assert.True(terrorists[0].GetComponent<controller>().bComputer);
        Assert.Equal(new[] { "MySoldier", "Dingo", "Strawinsky", "Lopez" }, GameObject.FindGameObjectsWithTag("Swat").Select(t => t.name));
        Assert.Equal(new Vector3(20.5f, 0, 8), Me.transform.position);
        // Unlike the bots, the player carries neither a computerController nor a NavMeshAgent.
        Assert.Null(Me.GetComponent<computerController>());
        Assert.Null(Me.GetComponent<NavMeshAgent>());
        // Counts the lines of the screen dump that draw a _point texture; eight appear with the
        // default choices.
        Assert.Equal(8, Do("screen").Split('\n').Count(l => l.Contains("_point at")));
    }

    [Fact]
    public void PlayingTheTerroristsPutsThePlayerInTheirRow()
    {
        // With opponents 5 and the player on the terrorist side, the Swat side has five soldiers.
        StartMatch(("matchIndex", 4), ("bPlayAsSwat", 0), ("opponents", 5));
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("Swat").Length);
        Assert.Equal("Terrorist", Me.tag);
        // The player takes the terrorists' z 72 row, at the same x of 20.5 it has at z 8 on the
        // Swat side.
        Assert.Equal(new Vector3(20.5f, 0, 72), Me.transform.position);
        Assert.Equal("Soldier_D_1024_alt", Me.transform.FindChild("swat_Military_Male_Lod_1").renderer.material.mainTexture.name);
    }

    [Fact]
    public void KeysRunAndStepAsideAndAFingerTurns()
    {
        StartMatch();
        StillBots();
        Vector3 p = Me.transform.position;
        // D moves the player more than 2 along +z in 60 frames; A then steps more than 0.5 toward
        // -x and S more than 0.5 toward +x.
        Do("key D 60", "wait 5");
        Assert.True(Me.transform.position.z > p.z + 2);
        p = Me.transform.position;
        Do("key A 30");
        Assert.True(Me.transform.position.x < p.x - 0.5f);
        p = Me.transform.position;
        Do("key S 30");
        Assert.True(Me.transform.position.x > p.x + 0.5f);
        float yaw = Me.transform.rotation.eulerAngles.y;
        // Two three-frame touches, the second 100 pixels further right, raise the yaw by more than
        // half a degree.
        Do("touch 800 400 3", "touch 900 400 3");
        Assert.True(Me.transform.rotation.eulerAngles.y > yaw + 0.5f);
    }

    [Fact]
    public void AStepIsRefusedWhenTheProbeHitsSomething()
    {
        StartMatch();
        StillBots();
        // A capsule of radius 0.5 placed 0.8 toward -x and 1.2 up stands where the A step goes,
        // and the position must not change at all.
        GameObject wall = new GameObject("Wall");
        wall.AddComponent<CapsuleCollider>().radius = 0.5f;
        wall.transform.position = Me.transform.position + new Vector3(-0.8f, 1.2f, 0);
        Vector3 p = Me.transform.position;
        Do("key A 30");
        Assert.Equal(p, Me.transform.position);
    }

    [Fact]
    public void FiringEmptiesTheClipAndHitsWhatTheSightsPointAt()
    {
        StartMatch();
        StillBots();
        // After 120 frames of F the clip holds 1 to 25 rounds, Mio is hit and Muhdi keeps 100
        // health.
        Do("wait 60", "key F 120");
        Assert.InRange(Clip.bulletInClip, 1, 25);
        Assert.True(Of<Health>("Mio").health < 100);
        Assert.Equal(100f, Of<Health>("Muhdi").health);
        // After 600 more frames the clip count is drawn as a label starting at x 1185.
        Assert.Contains("label \"" + Clip.bulletInClip + "\" at (1185", Do("wait 600", "screen"));
        Do("key R", "wait 1");
        Assert.Equal(Animator.StringToHash("Base Layer.reloading"), Me.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).nameHash);
        // With one round forced into the clip, 60 frames of fire leave it at 30.
        Clip.bulletInClip = 1;
        Do("wait 60", "key F 60");
        Assert.Equal(30, Clip.bulletInClip);
    }

    [Fact]
    public void AKillScoresAndTheDeadComeBack()
    {
        StartMatch();
        StillBots();
        GameObject mio = GameObject.Find("Mio");
        // Mio stands 6 units along +z from the player, in the line of fire.
        mio.transform.position = Me.transform.position + new Vector3(0, 0, 6);
        Do("wait 60", "key F 120");
        Assert.Contains("points\"", Do("screen"));
        Assert.Equal(1, Me.GetComponent<Info>().kills);
        Assert.Equal(1, mio.GetComponent<Info>().deaths);
        // One kill is worth 100 points to the player and 1 to the Swat score.
        Assert.Equal(100f, Me.GetComponent<Info>().points, 1);
        Assert.Equal(1, Score.swat);
        Assert.True(mio.GetComponent<Health>().bDeath);
        // Two frames later Mio is in the dying state; after 300 more it is alive again at full
        // health at (16,0,72).
        Do("wait 2");
        Assert.Equal(Animator.StringToHash("Base Layer.dying"), mio.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).nameHash);
        Do("wait 300");
        Assert.False(mio.GetComponent<Health>().bDeath);
        Assert.Equal(100f, mio.GetComponent<Health>().health);
        Assert.Equal(new Vector3(16, 0, 72), mio.transform.position);
    }

    [Fact]
    public void DamageDependsOnBodyPartDistanceAndWhoIsHit()
    {
        StartMatch();
        StillBots();
        GameObject dingo = GameObject.Find("Dingo");
        // Hit places Dingo at shooterAt, resets the target to 100 health, drops a copy of Dingo's
        // bullet aimed at Terrorists onto the named part for one frame, destroys it, and returns
        // the health lost.
        float Hit(GameObject target, string part, Vector3 shooterAt)
        {
            dingo.transform.position = shooterAt;
            target.GetComponent<Health>().health = 100;
            GameObject b = (GameObject)Object.Instantiate(dingo.GetComponent<Shooting>().myBullet);
            b.GetComponent<bullet>().bulletOwner = dingo;
            b.GetComponent<bullet>().shootToTag = "Terrorist";
            b.transform.position = target.transform.FindChild(part).position;
            Do("wait 1");
            Object.Destroy(b);
            Do("wait 1");
            return 100 - target.GetComponent<Health>().health;
        }
        GameObject mio = GameObject.Find("Mio");
        float strength = dingo.GetComponent<Shooting>().myBullet.GetComponent<bullet>().strenght;
        // A head shot from 20 away takes all 100; body and leg from 5 away take 0.75 and 0.25 of
        // the strength, and the body from 100 away half of that, so a strength of 40 would give
        // 30, 10 and 15.
        Assert.Equal(100f, Hit(mio, "Head", mio.transform.position + new Vector3(20, 0, 0)), 1);
        Assert.Equal(0.75f * strength, Hit(mio, "Body", mio.transform.position + new Vector3(5, 0, 0)), 1);
        Assert.Equal(0.25f * strength, Hit(mio, "Leg", mio.transform.position + new Vector3(5, 0, 0)), 1);
        Assert.Equal(0.75f * strength * 0.5f, Hit(mio, "Body", mio.transform.position + new Vector3(0, 0, -100)), 1);
    }

    [Fact]
    public void KillsBuyAGrenadeAndAMortarCharge()
    {
        StartMatch();
        StillBots();
        controller me = Me.GetComponent<controller>();
        // With killQue1 at 3 and killQue2 at 7, two frames bring grenadeCounter to 2 and
        // mortarCounter to 1, and the screen draws grenade2_on.
        me.killQue1 = 3;
        me.killQue2 = 7;
        Do("wait 2");
        Assert.Equal(2f, me.grenadeCounter);
        Assert.Equal(1f, me.mortarCounter);
        Assert.Contains("menu/grenade2_on", Do("screen"));
    }

    [Fact]
    public void AWonMatchStopsPlayAndEscapeBanksThePoints()
    {
        StartMatch();
        StillBots();
        // A terrorist score of 16 ends the match: the player then neither moves nor fires, the
        // clip stays full and terrorist_won is drawn.
        Score.terrorists = 16;
        Me.GetComponent<Info>().points = 250;
        Vector3 p = Me.transform.position;
        string screen = Do("key D 30", "key F 30", "screen");
        Assert.Contains("texture terrorist_won", screen);
        Assert.Equal(p, Me.transform.position);
        Assert.Equal(Clip.clipSize, Clip.bulletInClip);
        // Escape returns to levels and adds the 250 match points to the saved 30000, giving 30250.
        Do("key Escape", "wait 2");
        Assert.Equal("levels", Engine.LoadedLevel);
        Assert.Equal(30250, PlayerPrefs.GetInt("score"));
        Assert.Contains("label \"30250 points\"", Do("screen"));
    }

    [Fact]
    public void TheHudShowsBloodScopeAndTheScoreboardByPoints()
    {
        // weaponIndex 7 draws the sniper scope; 40 health draws blood over the full 1280 by 800
        // screen at alpha 0.6, and after 630 frames Carlos with 500 points heads the scoreboard.
        StartMatch(("weaponIndex", 7));
        StillBots();
        Of<Info>("Carlos").points = 500;
        Me.GetComponent<Health>().health = 40;
        string screen = Do("wait 630", "screen");
        Assert.Contains("texture blood at (0, 0, 1280, 800) alpha 0.6", screen);
        Assert.Contains("texture snipper_scope", screen);
        Assert.Contains("texture menu/luncher_on", screen);
        // Name, rank and points of the first row share y 374 and sit at x 1060, 985 and 1010.
        Assert.Contains("label \"  Carlos\" at (1060, 374", screen);
        Assert.Contains("label \"1.\" at (985, 374", screen);
        Assert.Contains("label \"500\" at (1010, 374", screen);
    }

    [Fact]
    public void TheCameraTakesTheStanceSlotsOrFollowsBehind()
    {
        StartMatch(("weaponIndex", 7));
        StillBots();
        Camera cam = Camera.main;
        Do("wait 60");
        // Standing, the camera sits exactly on CamSlotStand with a field of view of 33; after 10
        // frames of D it is within 0.1 of CamSlotRun.
        Assert.Equal(GameObject.Find("CamSlotStand").transform.position, cam.transform.position);
        Assert.Equal(33f, cam.fieldOfView);
        Do("key D 10");
        Assert.InRange(Vector3.Distance(GameObject.Find("CamSlotRun").transform.position, cam.transform.position), 0, 0.1f);
        // cameraView 1 makes the camera follow, 2.8 above and 2.33 behind the player.
        Score.cameraView = 1;
        Do("wait 10");
        Assert.InRange(Vector3.Distance(Me.transform.position + new Vector3(0, 2.8f, -2.33f), cam.transform.position), 0, 0.01f);
    }

    [Fact]
    public void TheSavedWeaponArmsThePlayerAndBotsGetOthers()
    {
        // weaponIndex 5 arms the player with DBS and shows only that mesh, while no bot gets DBS,
        // Dragunov or Rocket.
        StartMatch(("weaponIndex", 5));
        StillBots();
        Assert.Equal("DBS", Me.GetComponent<Shooting>().gun);
        Assert.True(Weapon("MySoldier").FindChild("DBS").FindChild("DBS").GetComponent<MeshRenderer>().enabled);
        Assert.False(Weapon("MySoldier").FindChild("M16").FindChild("Clip").GetComponent<MeshRenderer>().enabled);
        foreach (computerController bot in Bots())
            Assert.DoesNotContain(bot.GetComponent<Shooting>().gun, new[] { "DBS", "Dragunov", "Rocket" });
        Do("wait 60");
        int paths = GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "BulltetPath(Clone)");
        // Two frames of F add exactly 14 BulltetPath clones and leave 7 rounds in the clip.
        Do("key F 2");
        Assert.Equal(paths + 14, GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "BulltetPath(Clone)"));
        Assert.Equal(7, Clip.bulletInClip);
    }

    [Fact]
    public void TheDragunovHitsWhatTheScreenCentreShows()
    {
        StartMatch(("weaponIndex", 7));
        StillBots();
        GameObject mio = GameObject.Find("Mio");
        Do("wait 60");
        Vector3 eye = Camera.main.transform.position;
        // Mio stands 20 ahead of the camera and 1.7 below it; one shot drops its health to 0.
        mio.transform.position = new Vector3(eye.x, eye.y - 1.7f, eye.z + 20);
        Do("key F 2", "wait 2");
        Assert.Equal(0f, mio.GetComponent<Health>().health, 1);
    }

    [Fact]
    public void NormalizeVectorDividesByTheLargerOfXAndZ()
    {
        // No match is started; the menu's MySoldier serves. Dividing (1,2,-4) by 4, the larger of
        // |x| and |z|, gives (0.25,0.5,-1).
        Assert.Equal(new Vector3(0.25f, 0.5f, -1), Of<Shooting>("MySoldier").normalizeVector(new Vector3(1, 2, -4)));
    }

    [Fact]
    public void RecoilLiftsThePlayersAimWithTheMachineGuns()
    {
        StartMatch(("weaponIndex", 1));
        StillBots();
        Do("wait 60", "key F 2");
        // Two frames of fire with weaponIndex 1 pitch the player up by 0.1 degree, read as x
        // 359.9.
        Assert.Equal(359.9f, Me.transform.rotation.eulerAngles.x, 2);
    }
}
