/*
 * Declares an enemy attack type that adds nothing to the inherited EnemyAttack behaviour.
 */
using UnityEngine;
using Gameplay;

public class JumperAttack : EnemyAttack {
}
