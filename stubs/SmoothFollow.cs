// Stand-in for the SmoothFollow camera script (Unity's standard asset), not the script itself:
// each frame the camera is put behind the target and above it.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 10f;
    public float height = 5f;

    void Update()
    {
        if (target != null)
        {
            transform.position = target.position - target.forward * distance + Vector3.up * height;
        }
    }
}
