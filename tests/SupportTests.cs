/*
 * Exercises the player's extra weapons and the match's extras: the rocket launcher, grenades,
 * mortar charges called down on the minimap, the helicopter and dogs. Tests set counters and
 * timers on the player's controller directly, place terrorists with TerroristsAt, advance frames,
 * then check health, kills, scores and what the screen draws. TerroristsAt indexes its offsets by
 * terrorist, so it handles at most four. The larger-screen test restores 1280 by 800 in a finally
 * block so that later tests see the usual size even when an assertion fails.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SupportTests : Play
{
    static GameObject Me { get { return GameObject.Find("MySoldier"); } }
    static controller Control { get { return Me.GetComponent<controller>(); } }

    /// <summary>Puts two terrorists 1.5 apart across the given point and the other two 10 units aside.</summary>
    static GameObject[] TerroristsAt(Vector3 at)
    {
        GameObject[] terrorists = GameObject.FindGameObjectsWithTag("Terrorist");
        float[] x = { -0.75f, 0.75f, -10, 10 };
        // For at = (0,0,12) the middle pair stands at x -0.75 and 0.75 and the outer two at -10
        // and 10, so a blast at that point can kill the pair and spare the others.
        for (int i = 0; i < terrorists.Length; i++) terrorists[i].transform.position = at + new Vector3(x[i], 0, 0);
        return terrorists;
    }

    [Fact]
    public void TheLauncherTouchSwitchesToTheRocketWhoseBlastKillsAround()
    {
        StartMatch();
        StillBots();
        // The tap switches to the Rocket: its AT4 mesh shows and the M16 clip is hidden.
        Do("wait 60", "tap 980 770", "wait 70");
        Assert.Equal("Rocket", Me.GetComponent<Shooting>().gun);
        Assert.True(Weapon("MySoldier").FindChild("Rocket").FindChild("AT4").GetComponent<MeshRenderer>().enabled);
        Assert.False(Weapon("MySoldier").FindChild("M16").FindChild("Clip").GetComponent<MeshRenderer>().enabled);
        // Aimed down at the ground between the middle two terrorists, 12 units ahead.
        Me.transform.rotation = Quaternion.Euler(22, 0, 0);
        GameObject[] terrorists = TerroristsAt(Me.transform.position + new Vector3(0, 0, 12));
        Do("wait 90", "key F 2", "wait 2");
        // The blast kills exactly the middle two, giving 2 kills, 200 points, a Swat score of 2
        // and a +200 label.
        Assert.Equal(2, terrorists.Count(t => t.GetComponent<Health>().health <= 0));
        Assert.Equal(2, Me.GetComponent<Info>().kills);
        Assert.Equal(200f, Me.GetComponent<Info>().points);
        Assert.Equal(2, Of<camera>("Main Camera").swat);
        Assert.Contains("label \"+200 points\"", Do("screen"));
        // Tapping the same spot again goes back to the M16.
        Do("wait 90", "tap 980 770", "wait 70");
        Assert.Equal("M16", Me.GetComponent<Shooting>().gun);
    }

    [Fact]
    public void ABlastHurtsThePlayerWhenClose()
    {
        StartMatch();
        StillBots();
        // A bomb exploded 2 units ahead of the player kills the player within two frames.
        Me.GetComponent<Shooting>().explodeBomb(Me.transform.position + new Vector3(0, 0, 2));
        Do("wait 2");
        Assert.True(Me.GetComponent<Health>().bDeath);
    }

    [Fact]
    public void AThrownGrenadeLandsAndBlowsUpAfterItsFuse()
    {
        StartMatch();
        StillBots();
        // Q throws the only grenade: grenadeCounter drops from 1 to 0 and the grenade1 icon
        // disappears.
        Do("wait 60", "key Q");
        Assert.Equal(0f, Control.grenadeCounter);
        Assert.DoesNotContain("menu/grenade1", Do("wait 1", "screen"));
        Do("wait 125");
        GameObject grenade = GameObject.Find("Grenade(Clone)");
        // 125 frames after the throw the grenade is still above y 1; the loop waits until it
        // reaches y 0 or below, and the terrorists are then placed 1 unit beyond it.
        Assert.True(grenade.transform.position.y > 1);
        while (grenade.transform.position.y > 0) Do("wait 1");
        GameObject[] terrorists = TerroristsAt(grenade.transform.position + new Vector3(0, 0, 1));
        // Within 130 frames the middle two die, the grenade object is destroyed and an Explosion
        // clone exists.
        Do("wait 130");
        Assert.Equal(2, terrorists.Count(t => t.GetComponent<Health>().health <= 0));
        Assert.True(grenade == null);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
    }

    [Fact]
    public void QIsKeptWhileRunningAndThrowsFromACrouch()
    {
        StartMatch();
        StillBots();
        // Q pressed after running leaves grenadeCounter at 1; once bCrouch is set, Q throws and
        // the grenade lands within 5 of the player.
        Do("wait 60", "key D 30", "key Q", "wait 130");
        Assert.Equal(1f, Control.grenadeCounter);
        // Crouched, as a bot's driver asks for it, the grenade leaves the soldier's hands.
        Control.bCrouch = true;
        Do("wait 2", "key Q", "wait 125");
        Assert.Equal(0f, Control.grenadeCounter);
        Assert.InRange(Vector3.Distance(GameObject.Find("Grenade(Clone)").transform.position, Me.transform.position), 0, 5);
    }

    [Fact]
    public void AMortarChargeDropsThreeGrenadesWhereTheMinimapIsTapped()
    {
        StartMatch();
        StillBots();
        // killQue2 7 buys a mortar charge; the tap at (1060,770) arms it, setting bMortar and
        // spending mortarCounter.
        Control.killQue2 = 7;
        Do("wait 60", "tap 1060 770", "wait 2");
        Assert.True(Control.bMortar);
        Assert.Equal(0f, Control.mortarCounter);
        Assert.Contains("menu/touchToBomb", Do("screen"));
        // A lone finger on the minimap: the mouse stays where the arming tap left it.
        Do("wait 100", "touch 1155 125 1", "wait 1");
        GameObject[] grenades = GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "Grenade(Clone)").ToArray();
        Assert.Equal(3, grenades.Length);
        Assert.All(grenades, g => Assert.InRange(Vector3.Distance(g.transform.position, new Vector3(20, 70, 40)), 0, 7.1f));
        Assert.Contains("texture menu/point at (1120, 90, 70, 70)", Do("screen"));
        Do("wait 420");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "Grenade(Clone)"));
    }

    [Fact]
    public void OnALargerScreenTheMortarLandsWhereTheMinimapIsTapped()
    {
        Do("wait 1");
        try
        {
            // At 1920 by 1200 the taps are about 1.5 times the 1280 by 800 ones: 1060 becomes
            // 1590, and the minimap tap at (1155,125) becomes (1732,188), landing on the same
            // (20,70,40).
            Screen.width = 1920;
            Screen.height = 1200;
            Engine.LoadLevel("nuke");
            Do("wait 2");
            StillBots();
            Control.killQue2 = 7;
            Do("wait 100", "tap 1590 1150", "wait 100", "tap 1732 188", "wait 1");
            GameObject[] grenades = GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "Grenade(Clone)").ToArray();
            Assert.Equal(3, grenades.Length);
            Assert.All(grenades, g => Assert.InRange(Vector3.Distance(g.transform.position, new Vector3(20, 70, 40)), 0, 7.1f));
        }
        finally
        {
            Screen.width = 1280;
            Screen.height = 800;
        }
    }

    [Fact]
    public void TheCopterComesFliesAndFiresAtThePlayersSide()
    {
        StartMatch(("copterIndex", 1));
        StillBots();
        // timeToCopter 1 brings the copter within 62 frames; it arrives with x between -171 and
        // -150, fires at Swat and moves more than 5 in 600 frames.
        Control.timeToCopter = 1;
        Do("wait 62");
        GameObject copter = Control.copter;
        Assert.NotNull(copter);
        Assert.Equal("Swat", copter.GetComponent<copter>().fireToTag);
        Vector3 arrival = copter.transform.position;
        Assert.InRange(arrival.x, -171, -150);
        Do("wait 600");
        Assert.True(Vector3.Distance(copter.transform.position, arrival) > 5);
        // With nextPosition set to its own position the copter stays parked at (20,20,40), and the
        // screen draws copter_red at x 115.
        copter.transform.position = new Vector3(20, 20, 40);
        copter.GetComponent<copter>().nextPosition = copter.transform.position;
        Assert.Contains("texture menu/copter_red at (115", Do("wait 1", "screen"));
        // Waits up to 600 frames for a Swat soldier below full health; the damage must be a
        // multiple of 45, such as 90 after two hits.
        for (int i = 0; i < 600 && GameObject.FindGameObjectsWithTag("Swat").All(s => s.GetComponent<Health>().health == 100); i++)
            Do("wait 1");
        GameObject hit = GameObject.FindGameObjectsWithTag("Swat").First(s => s.GetComponent<Health>().health < 100);
        Assert.Equal(0f, (100 - hit.GetComponent<Health>().health) % 45f, 2);
        // Once the copter is gone, its bullets and their sparks go; the template copter's two bullets keep theirs.
        Object.Destroy(copter);
        Do("wait 120");
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "SparksCopter(Clone)"));
        // A bullet over all of a soldier's hit colliders takes 45 once.
        GameObject mio = GameObject.Find("Mio");
        mio.transform.position = new Vector3(30, 0, 50);
        // A copy of the Chopper's left bullet placed 1 above Mio takes it from 100 to 55, a single
        // 45.
        GameObject bullet = (GameObject)Object.Instantiate(GameObject.Find("Chopper").transform.FindChild("BulltetLeft").gameObject);
        bullet.transform.position = mio.transform.position + Vector3.up;
        Do("wait 2");
        Assert.Equal(55f, mio.GetComponent<Health>().health);
    }

    [Fact]
    public void ACopterWithoutHealthGoesDownAndANewOneComesLater()
    {
        StartMatch(("copterIndex", 1));
        StillBots();
        Control.timeToCopter = 0;
        Do("wait 2");
        GameObject copter = Control.copter;
        copter.transform.position = new Vector3(20, 10, 40);
        // With health 0 the copter gets a Rigidbody within 180 frames and the controller lets go
        // of it; it is destroyed within 200 more, and resetting timeToCopter calls a new one.
        copter.GetComponent<HealthCopter>().health = 0;
        Do("wait 180");
        Assert.NotNull(copter.GetComponent<Rigidbody>());
        Assert.Null(Control.copter);
        Do("wait 200");
        Assert.True(copter == null);
        Control.timeToCopter = 0;
        Do("wait 2");
        Assert.NotNull(Control.copter);
    }

    [Fact]
    public void ARocketNearTheCopterChasesItOffOrBringsItDown()
    {
        StartMatch(("copterIndex", 1));
        StillBots();
        Control.timeToCopter = 0;
        Do("wait 60", "tap 980 770", "wait 150");
        GameObject copter = Control.copter;
        // The copter is placed 10 up and 20 ahead of the player, 0.5 toward -x; after the rocket
        // its smoke emits and it either flies at speed 10 or has 0 health.
        copter.transform.position = Me.transform.position + new Vector3(-0.5f, 10, 20);
        copter.GetComponent<copter>().nextPosition = copter.transform.position;
        Do("key F 2", "wait 1");
        Assert.True(copter.transform.FindChild("SmokeCopter").GetComponent<ParticleEmitter>().emit);
        Assert.True(copter.GetComponent<copter>().speed == 10 || copter.GetComponent<HealthCopter>().health == 0);
    }

    [Fact]
    public void DogsChaseAndBiteThePlayersSideAndAShotDogDiesOnce()
    {
        StartMatch(("dogIndex", 1));
        StillBots();
        // timeToDog 0 releases the unlocked dog from (11,0,72); within 780 frames a Swat soldier
        // is bitten and one stands within 1.5 of the dog.
        Control.timeToDog = 0;
        Do("wait 2");
        GameObject dog = GameObject.FindGameObjectsWithTag("Dog").First(d => !d.GetComponent<Dog>().bLocked);
        Assert.Equal(new Vector3(11, 0, 72), dog.GetComponent<Dog>().basePosition);
        Do("wait 780");
        Assert.True(GameObject.FindGameObjectsWithTag("Swat").Any(s => s.GetComponent<Health>().health < 100));
        Assert.InRange(GameObject.FindGameObjectsWithTag("Swat").Min(s => Vector3.Distance(s.transform.position, dog.transform.position)), 0, 1.5f);
        // The blast sets bDie at once and freezes the dog's rigidbody, so it stays put for 60
        // frames; it is destroyed within 850 more.
        Me.GetComponent<Shooting>().explodeBomb(dog.transform.position);
        Assert.True(dog.GetComponent<Dog>().bDie);
        Assert.Equal(RigidbodyConstraints.FreezeAll, dog.GetComponent<Rigidbody>().constraints);
        Vector3 at = dog.transform.position;
        Do("wait 60");
        Assert.Equal(at, dog.transform.position);
        Do("wait 850");
        Assert.True(dog == null);
    }
}
