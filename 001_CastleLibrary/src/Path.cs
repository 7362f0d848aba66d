/*
 * Moves a point along the PathNode children found in Awake. UpdatePath advances percent along the
 * current segment at that node's speed, and GetPosition interpolates the point and returns it
 * relative to the offset node. Reaching the last node either finishes the path or, with cycle,
 * wraps to the start; returnToStart or cycle appends the first node again to close the loop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Path : MonoBehaviour
{
    private List<PathNode> nodes;
    private int offset;
    public bool returnToStart;
    public bool cycle;
    protected int nodeIndex;
    protected float percent;
    protected bool finished;

    public void Awake()
    {
        nodes = new List<PathNode>();
        PathNode[] childNodes = GetComponentsInChildren<PathNode>();
        foreach (PathNode node in childNodes)
        {
            nodes.Add(node);
        }
        if (returnToStart || cycle)
        {
            nodes.Add(childNodes[0]);
        }
    }

    public Vector3 GetPosition()
    {
        Vector3 ret;
        if (nodeIndex == nodes.Count - 1)
        {
            ret = Finish();
        }
        else
        {
            ret = Vector3.Lerp(nodes[nodeIndex].transform.position, nodes[nodeIndex + 1].transform.position, percent);
        }
        // Subtracting the offset node's position makes the result relative; nodes (0,0,0) and
        // (10,0,0), percent 0.3 and offset 0 give (3,0,0).
        return ret - nodes[offset].transform.position;
    }

    public Quaternion GetRotation()
    {
        return nodes[nodeIndex].transform.localRotation;
    }

    public Quaternion GetRotationPrev()
    {
        int prevIndex = nodeIndex;
        if (prevIndex > 0)
        {
            prevIndex -= 1;
        }
        if (nodes.Count < prevIndex)
        {
            Debug.LogWarning("Failed to get previous rotation of path");
            return new Quaternion();
        }
        return nodes[prevIndex].transform.localRotation;
    }

    public float GetPercent()
    {
        return percent;
    }

    public void UpdatePath()
    {
        if (!IsFinished())
        {
            float diff = (nodes[nodeIndex].transform.position - nodes[nodeIndex + 1].transform.position).magnitude;
            // Dividing by the segment length makes speed units per second; speed 5 on a 10-unit
            // segment at 0.02 s per frame adds 0.01.
            percent += nodes[nodeIndex].speed * Time.deltaTime / diff;
            if (percent >= 1)
            {
                nodeIndex = Mathf.Clamp(nodeIndex + 1, 0, nodes.Count - 1);
                // Any overshoot past 1 is dropped, and the clamp keeps the index on the list; the
                // last index is handled by Finish, which GetPosition calls.
                percent = 0;
            }
        }
    }

    protected virtual Vector3 Finish()
    {
        if (!cycle)
        {
            finished = true;
        }
        else
        {
            nodeIndex = 0;
        }
        return nodes[nodeIndex].transform.position;
    }

    public void Reset()
    {
        if (returnToStart || cycle)
        {
            nodeIndex = 0;
            finished = false;
        }
    }

    public bool IsFinished()
    {
        return finished;
    }

    public int GetNodeIndex()
    {
        return nodeIndex;
    }

    public void ResetWithNodeIndex(int n)
    {
        nodeIndex = n;
        // Positions become relative to node n, so with percent at 0 the next GetPosition returns
        // zero.
        offset = n;
    }
}
