/*
 * Holds prefab slots and an editable list of block records for a level editor; AddBlockData
 * appends a record and raises blockCount, while RemoveBlockData drops one by position without
 * lowering the count.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class BlockEditor : MonoBehaviour
{
    /// <summary>
    /// Twelve kinds, numbered 0 to 11, which matches the length of blockArray.
    /// </summary>
    public enum BLOCK_TYPE
    {
        BLOCK_01 = 0,
        BLOCK_02,
        BLOCK_03,
        BLOCK_04,
        BLOCK_05,
        BLOCK_06,
        BLOCK_07,
        BLOCK_08,
        ROCK,
        PIG_01,
        PIG_02,
        PIG_03,
    }

    /// <summary>
    /// Counts additions only, so after removals it can exceed listBlockData.Count.
    /// </summary>
    [HideInInspector] public int blockCount = 0;
    [HideInInspector] public GameObject blockParentObj;
    [HideInInspector] public GameObject block_01;
    [HideInInspector] public GameObject block_02;
    [HideInInspector] public GameObject block_03;
    [HideInInspector] public GameObject block_04;
    [HideInInspector] public GameObject block_05;
    [HideInInspector] public GameObject block_06;
    [HideInInspector] public GameObject block_07;
    [HideInInspector] public GameObject block_08;
    [HideInInspector] public GameObject rock;
    [HideInInspector] public GameObject pig_01;
    [HideInInspector] public GameObject pig_02;
    [HideInInspector] public GameObject pig_03;
    [HideInInspector] public List<BlockData> listBlockData = new List<BlockData> ();

    [HideInInspector] public GameObject[] blockArray = new GameObject[12];

    public void AddBlockData (BlockData bd)
    {
        listBlockData.Add (bd);
        blockCount++;
    }

    /// <summary>
    /// index must lie in 0 to listBlockData.Count - 1, or List.RemoveAt throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void RemoveBlockData (int index)
    {
        listBlockData.RemoveAt (index);
    }


    void Awake ()
    {

    }

    // Use this for initialization
    void Start ()
    {
    }

    // Update is called once per frame
    void Update ()
    {
    }
}
