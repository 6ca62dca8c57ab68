/*
 * Checks the printed frame line for what keys, landing, jumping, crashing and finishing do to
 * speed, spin, effects, sounds and the level index. Each test loads its own level first.
 */
using System.IO;
using System.Linq;
using Xunit;

// One class: the engine stand-in is static, so these run one after another.
public class LevelTests
{
    // Plays one frame per line, as the start does, and gives the last frame's line.
    static string Play(string lines) => lines.Split('\n').Aggregate("", (_, line) => Level.Frame(line));

    [Fact]
    public void KeysSetSpeedAndSpinAndSnowFollowsTheGround()
    {
        Level.Load(0);
        // Landing with W and A gives speed 40, spin 60 and snow.
        Assert.Equal("level 0 speed 40 effector on spin 60 playing snowParticle played", Play("W A land"));
        Assert.Equal("level 0 speed 10 effector on spin 0 playing played", Play("W S D jump"));
        Assert.Equal("level 0 speed 20 effector on spin 0 playing played", Play(""));
    }

    [Fact]
    public void CrashStopsTheRiderAndReloadsTheSameLevelOnceAfterASecond()
    {
        var log = new StringWriter();
        System.Console.SetOut(log);
        Level.Load(1);
        Play("W\ncrash");
        // After the crash, S and A change nothing, and nine frames from the crash still show level
        // 1.
        Assert.Equal("level 1 speed 40 effector off spin 0 playing crashEffect played Head", Play("S A crash" + new string('\n', 7)));
        // The tenth frame reloads level 1, and its new effector still reads 0.
        Assert.Equal("level 1 speed 0 effector on spin 0 playing played", Play(""));
        // Two crash messages still log "Crashed!" only once.
        Assert.Single(log.ToString().Split('\n'), "Crashed!");
    }

    [Fact]
    public void FinishLoadsTheNextLevelAfterASecondAndTheLastWrapsToZero()
    {
        Level.Load(1);
        Assert.Equal("level 1 speed 20 effector on spin 0 playing finishEffect played FinishLine", Play("finish" + new string('\n', 8)));
        Assert.StartsWith("level 2 ", Play(""));
        // Finishing on level 2 wraps to 0.
        Assert.StartsWith("level 0 ", Play("finish" + new string('\n', 9)));
    }
}
