/*
 * Builds its own object in an empty scene. It checks that CounnterEffect counts up to the number
 * it finds in its Text, raises onCounterComplete, and on the next showing counts on from its
 * previous value.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class CounterTests
{
    [Fact]
    public void ShownScoreCountsUpFromItsLastValueThenCompletes()
    {
        Engine.Load(() => { });
        var score = new GameObject("score");
        // The object is kept off until it is fully set up, so OnEnable only comes at
        // SetActive(true), after the text holds "40".
        score.SetActive(false);
        var text = score.AddComponent<Text>();
        text.text = "40";
        score.AddComponent<AudioSource>();
        var counter = score.AddComponent<CounnterEffect>();
        bool completed = false;
        counter.onCounterComplete = new UnityEvent();
        counter.onCounterComplete.AddListener(() => completed = true);

        score.SetActive(true);
        Engine.Run(Engine.Frame);
        // After one frame the count is on its way and has not yet reached 40.
        Assert.InRange(int.Parse(text.text), 0, 39);
        Engine.Run(1);
        Assert.Equal("40", text.text);
        Assert.True(completed);

        // Shown again with a new number, it counts on from 40.
        score.SetActive(false);
        text.text = "60";
        score.SetActive(true);
        Engine.Run(Engine.Frame);
        Assert.InRange(int.Parse(text.text), 40, 59);
    }
}
