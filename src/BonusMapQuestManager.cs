using UnityEngine;

/// <summary>
/// Runs a bonus map's round (levels 40 and up): the free-ride countdown with no checkpoints. When
/// the time runs out the round is won and its bonus is paid.
/// </summary>
public class BonusMapQuestManager : FreerideQuestManager {

    // A bonus map has no checkpoint pool, and LevelStartManager hides the checkpoint bar.
    void Awake() {
    }

    void Start() {
    }

    protected override void SureBitti() {
        BolumuKazan(3);
    }
}
