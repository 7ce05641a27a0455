/*
 * Serializable 3x3 grid of hole flags, in rows t, m and b with columns 1 to 3, where true marks a
 * hole that is not free. Most operations flatten the grid with toArray into row-major indices 0–8
 * (t1=0, m2=4, b3=8), work on that array and, when writing, store it back through toValues. It
 * counts and lists free holes, picks a random free one, merges another matrix in with OR, and
 * marks single holes taken.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class PassabilityMatrix {

    public bool t1;
    public bool t2;
    public bool t3;
    public bool m1;
    public bool m2;
    public bool m3;
    public bool b1;
    public bool b2;
    public bool b3;

    public override string ToString()
    {
        return "[PassabilityMatrix \n" + t1 + " " + t2 + " " + t3 + "\n" + m1 + " " + m2 + " " + m3 + "\n" + b1 + " " + b2 + " " + b3 + " ]";
    }

    public bool[] toArray()
    {
        return new bool[] { t1, t2, t3, m1, m2, m3, b1, b2, b3 };
    }
    /// <summary>
    /// Reads the array in toArray's order; fewer than nine entries throws IndexOutOfRangeException,
    /// and extra entries are ignored.
    /// </summary>
    public void toValues(bool[] arr)
    {
        t1 = arr[0];
        t2 = arr[1];
        t3 = arr[2];
        m1 = arr[3];
        m2 = arr[4];
        m3 = arr[5];
        b1 = arr[6];
        b2 = arr[7];
        b3 = arr[8];
    }

    /// <summary>
    /// Returns free indices in ascending order; for example, with only m2 and b3 free it returns
    /// [4, 8]. When every hole is taken, the array is empty.
    /// </summary>
    public int[] toFreeHolesArrays()
    {
        List<int> emptyHoles = new List<int>();
        bool[] arr = toArray();
        int i = 0;
        foreach (bool b in arr)
        {
            if (!b)
            {
                emptyHoles.Add(i);
            }
            i++;
        }
        return emptyHoles.ToArray();
    }

    public int FreeHolesCount
    {
        get
        {
            bool[] arr = toArray();
            int res = 0;
            foreach (bool b in arr)
            {
                if (!b)
                {
                    res++;
                }
            }
            return res;
        }
    }

    /// <summary>
    /// Merges in place so that a hole ends up taken if either matrix had it taken; afterwards only
    /// holes free in both stay free. A null mat throws.
    /// </summary>
    public void comparePassability(PassabilityMatrix mat)
    {
        bool[] arr = toArray();
        bool[] mat_arr = mat.toArray();
        for (int i = 0; i < 9; i++)
        {
            arr[i] = arr[i] || mat_arr[i];
        }
        toValues(arr);
    }

    public bool isCentralHolesFree()
    {
        return (!m2);
    }

    /// <summary>
    /// Returns -1 when nothing is free. Otherwise it returns one free index chosen uniformly, since
    /// the int overload of Random.Range excludes the upper bound.
    /// </summary>
    public int getRandomFreePosition()
    {
        List<int> arr = new List<int>();
        bool[] temp = toArray();
        for (int i=0;i<temp.Length;i++)
        {
            if (!temp[i])
            {
                arr.Add(i);
            }
        }
        if (arr.ToArray().Length == 0)
        { 
            return -1;
        }
        int pos = Random.Range(0, arr.ToArray().Length);
        return arr.ToArray()[pos];
    }

    /// <summary>
    /// Ids outside 0–8 are ignored without error.
    /// </summary>
    public void setTrue(int id)
    {
        if (id > 8 || id < 0)
        {
            return;
        }
        bool[] temp = toArray();
        temp[id]=true;
        toValues(temp);
    }

}
