/*
 * Declares two components whose Start and Update methods are both empty.
 */
using UnityEngine;

public class FTEM_AnimationScrollTexture : MonoBehaviour
{
    void Start() {}
    void Update() {}
}

public class FTEM_AnimationSpriteSheet : MonoBehaviour
{
    void Start() {}
    void Update() {}
}
