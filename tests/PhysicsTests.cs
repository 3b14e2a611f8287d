using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using static Typed;

// The engine stand-in's contacts in the example's level 1, reached and played as the README's input does: the ball is
// shot with the shooting pad (bottom right).
public class PhysicsTests
{
    private readonly string data = NewProcess.Begin("physics");

    private BallBase StartLevel()
    {
        Program.Start(data);
        // Plays up to, not with, the first shot.
        Play("", "drag");
        return LevelController.instance.ball;
    }

    // A lob and a flat shot, which he stops up to his reach: no goal while it is locked.
    [Fact]
    public void ABallShotAtTheStandingKeeperWithTheGoalLockedDoesNotScore()
    {
        BallBase ball = StartLevel();
        // From where the first player stands, over the opponent and down at the keeper.
        Program.Execute("drag 1108 144 1139 167 0.5");
        // Six seconds let the lob come down and stop.
        Program.Step(6f);
        Assert.False(LevelController.instance.GetGoalUnlocked());
        // The ball is still in play, since no goal ended it.
        Assert.Equal(LevelState.BALLMOVING, LevelController.CurrentState);

        // A touch on the pad brings the ball back to a player, who is put before the keeper, out of the enemy's way.
        Program.Execute("touch 1108 144");
        // Moves the whole player, whose child currentPlayer is, to x 20.
        LevelController.instance.currentPlayer.transform.parent.position = new Vector3(20f, 0f, 0f);
        // This gives the move a moment to take effect before the shot.
        Program.Step(0.1f);
        Program.Execute("drag 1108 144 1168 150 0.5");
        Program.Step(3f);

        Assert.False(LevelController.instance.GetGoalUnlocked());
        Assert.Equal(LevelState.BALLMOVING, LevelController.CurrentState);
        // The ball stays in front of the keeper.
        Assert.True(ball.transform.position.x < LevelController.instance.keeper.transform.position.x, "the ball is at " + ball.transform.position);
    }

    [Fact]
    public void AShotStopsAtTheEnemyAndHitsHimButTheHeavyMetalBallPassesThroughHim()
    {
        BallBase ball = StartLevel();
        Program.Execute("drag 1108 144 1168 160 0.5");
        Program.Step(1f);
        Vector3 enemy = GameObject.Find("Enemy1").transform.position;

        // The power-up as the ball collects it: the ball flies through the enemy, who stays.
        ball.ChangePowerupType(PowerUp.PowerUpType.T_POWERUP_INVINCIBILITY);
        Program.Execute("drag 1108 144 1168 156 0.5");
        Program.Step(2f);
        // The ball ends more than one unit past where the enemy stood.
        Assert.True(ball.transform.position.x > enemy.x + 1f, "the heavy metal ball is at " + ball.transform.position);
        // Passing through knocks nobody out.
        Assert.Equal(0, LevelController.instance.GetKillCounter());

        // It runs out; the pad brings the ball back to the second player, and the same shot stops at the enemy.
        ball.ChangePowerupType(PowerUp.PowerUpType.T_POWERUP_NONE);
        Program.Execute("drag 1108 144 1168 156 0.5");
        Program.Step(2f);
        Assert.Equal(1, LevelController.instance.GetKillCounter());
        // The ball stops within one unit before the enemy.
        Assert.InRange(ball.transform.position.x, enemy.x - 1f, enemy.x);
    }

    [Fact]
    public void AShotBackwardsComesToRestOnTheGroundInsideTheLevel()
    {
        BallBase ball = StartLevel();

        // The drag ends left of its start, which makes a shot backwards.
        Program.Execute("drag 1108 144 1060 170 0.5");
        Program.Step(5f);

        Vector3 p = ball.transform.position;
        // The ball is about 0.3 above the ground line, resting on the ground.
        Assert.InRange(p.y, 0.29f, 0.31f);
        Assert.InRange(p.x, 0.5f, 3f);
        // A speed below 0.01 counts as at rest.
        Assert.True(ball.rigidbody2D.velocity.magnitude < 0.01f, "the ball moves at " + ball.rigidbody2D.velocity);
    }
}
