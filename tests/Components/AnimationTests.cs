/*
 * Tests that build animated and plain objects, step time with Host.Run and check the strings or
 * counts that listeners record, so each assertion fixes both which messages arrive and their
 * order. Each test begins with Host.Fresh. Animation tests give an Animator a controller made from
 * named clips of set lengths, and collision tests send the physics messages by SendMessage.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AnimationTests
{
    /// <summary>
    /// Both the object and its controller take the given name; the clips go to the controller in
    /// the order passed.
    /// </summary>
    static Animator Animated(string name, params AnimationClip[] clips)
    {
        var animator = new GameObject(name).AddComponent<Animator>();
        animator.runtimeAnimatorController = StandIn.AnimatorController(name, clips);
        return animator;
    }

    [Fact]
    public void ListenerHearsStartAndCompleteOfEachLoop()
    {
        Host.Fresh();
        AnimationClip idle = StandIn.Clip("idle", 1), run = StandIn.Clip("run", 0.5f);
        GameObject pet = Animated("Pet", idle, run).gameObject;
        var seen = new List<string>();
        AnimationEventListener listener = AnimationEventListener.Get(pet);
        listener.onStart += (go, clip) => seen.Add("start " + go.name + " " + clip.name);
        listener.onComplete += (go, clip) => seen.Add("complete " + go.name + " " + clip.name);
        // Later calls add no second pair; a clip name picks that clip.
        Assert.Same(listener, AnimationEventListener.Get(pet));
        AnimationEventListener.Get(pet, "run");
        // Only idle got the OnStart/OnComplete pair, since Get without a clip name picked the
        // first clip; run got its pair at 0 and at its length of 0.5.
        Assert.Equal(new[] { "OnStart", "OnComplete" }, idle.events.Select(e => e.functionName));
        Assert.Equal(new[] { 0f, 0.5f }, run.events.Select(e => e.time));

        // Only idle plays. It is 1 second long, so 2.1 seconds gives starts at 0, 1 and 2 and
        // completes at 1 and 2: five entries ending with a start.
        Host.Run(2.1f);

        Assert.Equal(new[] { "start Pet idle", "complete Pet idle", "start Pet idle", "complete Pet idle", "start Pet idle" }, seen);
    }

    [Fact]
    public void LastFrameEventHandsEventTemplateListenersTheCallCount()
    {
        Host.Fresh();
        AnimationClip idle = StandIn.Clip("idle", 1), run = StandIn.Clip("run", 0.5f);
        Animator animator = Animated("Pet", idle, run);
        // No clip name: the first clip; a name: that clip.
        AnimationEventHelper.AddLastFrameEvent<EventTemplate>(animator, "ClipEvent");
        AnimationEventHelper.AddLastFrameEvent<EventTemplate>(animator, "run", "ClipEvent");
        // A repeated call (another object with the same clips) adds no second event.
        AnimationEventHelper.AddLastFrameEvent<EventTemplate>(animator, "ClipEvent");
        // Each clip holds one event at its own length, so the repeated call added nothing.
        Assert.Equal(1f, idle.events.Single().time);
        Assert.Equal(0.5f, run.events.Single().time);
        var counts = new List<int>();
        EventTemplate template = animator.GetComponents<EventTemplate>().Single();
        template.AddEvent(time => counts.Add(time));
        template.AddEvent(time => counts.Add(-time));

        Host.Run(2.1f);

        // Idle's last frame comes at 1 and 2 seconds within 2.1 seconds. Each listener gets the
        // call count, and the second negates it, in the order added: 1, -1, 2, -2.
        Assert.Equal(new[] { 1, -1, 2, -2 }, counts);
    }

    [Fact]
    public void ClipEventTestMakesAEventBaseLogBothEventsAsRunEnds()
    {
        Host.Fresh();
        AnimationClip run = StandIn.Clip("run", 0.5f);
        Animated("Wukong", run, StandIn.Clip("idle", 1));
        new GameObject("Test").AddComponent<ClipEventTest>();

        // 0.4 seconds is before run's end at 0.5, so nothing is logged yet; the next 0.2 seconds
        // crosses it.
        Host.Run(0.4f);
        Assert.DoesNotContain("haha", Host.Log);
        Host.Run(0.2f);

        Assert.NotNull(GameObject.Find("Wukong").GetComponent<AEventBase>());
        string[] lines = Host.Log.Split('\n').Where(l => l.StartsWith("[log] printTime:") || l == "[log] haha").ToArray();
        Assert.Equal(2, lines.Length);
        Assert.Equal("[log] haha", lines[1]);
        // The prefix "[log] printTime:" is 16 characters long. The time must fall between run's
        // end at 0.5 and 0.54.
        Assert.InRange(float.Parse(lines[0].Substring(16), System.Globalization.CultureInfo.InvariantCulture), 0.5f, 0.54f);
    }

    [Fact]
    public void CameraAndCollisionListenersPassTheirMessagesOn()
    {
        Host.Fresh();
        var ball = new GameObject("Ball");
        var wall = new GameObject("Wall").AddComponent<Collider2D>();
        var seen = new List<string>();
        CameraEventListener camera = CameraEventListener.Get(ball);
        camera.onEnter += go => seen.Add("visible " + go.name);
        camera.onExit += go => seen.Add("invisible " + go.name);
        CollisionEventListener collision = CollisionEventListener.Get(ball);
        Assert.Same(collision, CollisionEventListener.Get(ball));
        var hit = new Collision2D();
        // "True" in an entry shows that the same Collision2D reached the listener.
        collision.onEnterCollision += (go, c) => seen.Add("enter " + go.name + (c == hit));
        collision.onStayCollision += (go, c) => seen.Add("stay " + go.name + (c == hit));
        collision.onExitCollision += (go, c) => seen.Add("exit " + go.name + (c == hit));
        collision.onEnterTrigger += (go, c) => seen.Add("trigger enter " + c.name);
        collision.onStayTrigger += (go, c) => seen.Add("trigger stay " + c.name);
        collision.onExitTrigger += (go, c) => seen.Add("trigger exit " + c.name);

        ball.SendMessage("OnBecameVisible");
        ball.SendMessage("OnBecameInvisible");
        // Each phase sends the collision message and then the trigger message, so the expected
        // entries alternate between the two.
        foreach (string m in new[] { "Enter", "Stay", "Exit" })
        {
            ball.SendMessage("OnCollision" + m + "2D", hit);
            ball.SendMessage("OnTrigger" + m + "2D", wall);
        }

        Assert.Equal(new[] { "visible Ball", "invisible Ball", "enter BallTrue", "trigger enter Wall", "stay BallTrue",
            "trigger stay Wall", "exit BallTrue", "trigger exit Wall" }, seen);
    }
}
