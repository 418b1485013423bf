/*
 * Animator state behaviour with no overrides, adding nothing beyond its base class.
 */
using UnityEngine;

public class scale : StateMachineBehaviour {
}
