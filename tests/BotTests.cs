/*
 * Drives full matches through the typed commands of Play and checks the computer's soldiers from
 * the outside: their waypoint walk and stances, kills and deaths on both sides, when a bot turns
 * and fires, and whether bots pick a dog as their nearest object. Each test starts a match,
 * advances it with wait commands and reads public fields of the bots' components between steps.
 * Positions and enabled flags are written directly to isolate one behaviour, so where those writes
 * fall between the waits matters.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BotTests : Play
{
    [Fact]
    public void BotsWalkTheWaypointsWaitAndLieOrCrouchWhereAllowed()
    {
        StartMatch();
        // The terrorists are stopped, disabled and moved 500 units along z so that no fight breaks
        // Dingo's walk; Dingo's own controller stays on.
        foreach (GameObject t in GameObject.FindGameObjectsWithTag("Terrorist"))
        {
            t.GetComponent<computerController>().stopNavigation();
            t.GetComponent<computerController>().enabled = false;
            t.transform.position += new Vector3(0, 0, 500);
        }
        GameObject dingo = GameObject.Find("Dingo");
        NavigationPoints nav = dingo.GetComponent<NavigationPoints>();
        List<int> visited = new List<int>();
        HashSet<string> stances = new HashSet<string>();
        string before = "aiming";
        bool waitedOnAPoint = false;
        // Single-frame waits, sampled after each one, so every change of waypoint index and of
        // animator state is seen.
        for (int i = 0; i < 3000; i++)
        {
            Do("wait 1");
            // An index is recorded only when it differs from the last recorded one, so a bot
            // standing on a point for many frames adds it once; negative indexes are skipped.
            if (nav.index >= 0 && (visited.Count == 0 || visited.Last() != nav.index)) visited.Add(nav.index);
            string state = dingo.GetComponent<Animator>().state;
            // Checked only on the frame a stance begins, against the last point reached, so
            // entering that stance at a point that forbids it fails the test.
            if (state == "lying" && before != "lying") Assert.True(nav.lastPoint.GetComponent<Point>().bCanLie);
            if (state == "crouching" && before != "crouching") Assert.True(nav.lastPoint.GetComponent<Point>().bCanCrouch);
            // before is assigned in the same statement, so the next frame compares against this
            // frame's state.
            stances.Add(before = state);
            // Waiting means standing within 0.5 of the last point while the destination is the
            // zero vector.
            if (nav.lastPoint != null && Vector3.Distance(dingo.transform.position, nav.lastPoint.transform.position) < 0.5f
                && dingo.GetComponent<computerController>().destination == Vector3.zero) waitedOnAPoint = true;
        }
        Assert.True(visited.Count >= 3, string.Join(",", visited) + " " + string.Join(",", stances));
        // Consecutive indexes step by one and wrap: with four waypoints, 3 must be followed by (3
        // + 1) % 4 = 0.
        for (int i = 1; i < visited.Count; i++) Assert.Equal((visited[i - 1] + 1) % nav.wayArr.Length, visited[i]);
        Assert.True(waitedOnAPoint);
        Assert.True(stances.Contains("lying") || stances.Contains("crouching"));
    }

    [Fact]
    public void BotsOfBothSidesFindOpponentsShootAndComeBack()
    {
        StartMatch();
        // 1800 frames of unaltered play, after which each side needs at least one kill and one
        // death.
        Do("wait 1800");
        int Kills(string tag) { return GameObject.FindGameObjectsWithTag(tag).Sum(g => g.GetComponent<Info>().kills); }
        int Deaths(string tag) { return GameObject.FindGameObjectsWithTag(tag).Sum(g => g.GetComponent<Info>().deaths); }
        Assert.True(Kills("Swat") > 0 && Kills("Terrorist") > 0);
        Assert.True(Deaths("Swat") > 0 && Deaths("Terrorist") > 0);
        // After 310 more frames, every terrorist's z must lie between 0 and 80.
        Do("wait 310");
        Assert.All(GameObject.FindGameObjectsWithTag("Terrorist"), t => Assert.InRange(t.transform.position.z, 0, 80));
    }

    [Fact]
    public void ABotTurnsToItsTargetOnlyWhenTheLineOfFireIsClear()
    {
        StartMatch();
        StillBots();
        Do("wait 60");
        GameObject dingo = GameObject.Find("Dingo"), ramon = GameObject.Find("Ramon"), lopez = GameObject.Find("Lopez");
        // All bots move 200 along x first; then Lopez at (10,0,10) sits on the line from Dingo at
        // the origin to Ramon at (20,0,20).
        foreach (computerController bot in Bots()) bot.transform.position += new Vector3(200, 0, 0);
        dingo.transform.position = new Vector3(0, 0, 0);
        ramon.transform.position = new Vector3(20, 0, 20);
        lopez.transform.position = new Vector3(10, 0, 10);
        computerController c = dingo.GetComponent<computerController>();
        c.enabled = true;
        // With destination and target cleared and timeToStay set, Dingo stands still, so any new
        // target comes from its own sighting.
        c.destination = Vector3.zero;
        c.target = Vector3.zero;
        c.timeToStay = 50;
        for (int i = 0; i < 60; i++)
        {
            Do("wait 1");
            // The target stays zero for all 60 frames while Lopez blocks the line.
            Assert.Equal(Vector3.zero, c.target);
        }
        // Moved to (-10,0,10), Lopez clears the line; Ramon at (20,0,20) lies at yaw atan2(20,20)
        // = 45 degrees from the origin, hence the 40 to 50 range.
        lopez.transform.position = new Vector3(-10, 0, 10);
        Do("wait 120");
        Assert.InRange(dingo.transform.rotation.eulerAngles.y, 40, 50);
        // Fewer than 300 bullets left and Ramon below 100 health show that Dingo fired and hit.
        Assert.True(dingo.GetComponent<Shooting>().myBullet.GetComponent<bullet>().totalBullets < 300);
        Assert.True(ramon.GetComponent<Health>().health < 100);
    }

    [Fact]
    public void BotsShootAtADogOfTheOtherSide()
    {
        StartMatch(("dogIndex", 1));
        Do("wait 60");
        while (GameObject.FindGameObjectsWithTag("Dog").Length < 2) Do("wait 10");
        // The dog that is not bLocked is the one in play; its biteToTag is Swat, which is why only
        // Swat bots are watched below.
        GameObject dog = GameObject.FindGameObjectsWithTag("Dog").First(d => !d.GetComponent<Dog>().bLocked);
        Assert.Equal("Swat", dog.GetComponent<Dog>().biteToTag);
        HashSet<GameObject> aimed = new HashSet<GameObject>();
        // The loop ends as soon as any Swat bot's nearestObject is the dog, or after 900 frames.
        for (int i = 0; i < 900 && aimed.Count == 0; i++)
        {
            Do("wait 1");
            foreach (computerController bot in Bots())
                if (bot.tag == "Swat" && bot.nearestObject == dog) aimed.Add(bot.gameObject);
        }
        Assert.NotEmpty(aimed);
    }
}
