/*
 * Declares an EnemyCredits subtype that adds no members of its own.
 */
using UnityEngine;

public class CouatlCredits : EnemyCredits {
}
