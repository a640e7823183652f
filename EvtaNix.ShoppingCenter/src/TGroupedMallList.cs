/*
 * Groups malls by location name and addresses all malls with one flat index that runs group by
 * group in the current list order. FindGroup matches Location exactly, and AddMallToGroup makes
 * the group on first use. Sorting reorders both levels, so a flat index read before SortGroups or
 * SortMalls names another mall afterwards.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
namespace EvtaNix.ShoppingCenter;

public class TGroupedMallList : List<TGroupedMall>
{
    public bool GroupExists(string groupName)
    {
        return FindGroup(groupName) != null;
    }

    public TGroupedMall FindGroup(string groupName)
    {
        for (int i = 0; i < Count; i++)
        {
            if (this[i].Location == groupName)
                return this[i];
        }
        return null;
    }

    public void AddMallToGroup(TMall mall, string groupName)
    {
        TGroupedMall group = FindGroup(groupName);
        if (group == null)
        {
            group = new TGroupedMall();
            Add(group);
        }
        group.Location = groupName;
        // Adding the same mall twice lists it twice in the group.
        group.MallList.Add(mall);
    }

    public void SortMalls()
    {
        for (int i = 0; i < Count; i++)
            this[i].SortMallsByName();
    }

    public void SortGroups()
    {
        // CompareOrdinal orders by character code, so uppercase letters come before lowercase
        // ones, and a null Location sorts first.
        Sort((x, y) => string.CompareOrdinal(x.Location, y.Location));
    }

    /// <summary>
    /// Counts across groups: with groups of 2 and 3 malls, index 3 is the second mall of the second
    /// group; a negative or too-large index gives null.
    /// </summary>
    public TMall GetMallByIndex(int index)
    {
        int currentIndex = 0;
        for (int g = 0; g < Count; g++)
        {
            TGroupedMall group = this[g];
            for (int m = 0; m < group.MallList.Count; m++)
            {
                if (index == currentIndex)
                    return group.MallList[m];

                currentIndex++;
            }
        }
        return null;
    }

    /// <summary>
    /// Same walk as GetMallByIndex, but returns the group's position, 1 in that example, or -1 when
    /// the index is out of range.
    /// </summary>
    public int GetMallRegionId(int index)
    {
        int currentIndex = 0;
        for (int g = 0; g < Count; g++)
        {
            TGroupedMall group = this[g];
            for (int m = 0; m < group.MallList.Count; m++)
            {
                if (index == currentIndex)
                    return g;

                currentIndex++;
            }
        }
        return -1;
    }

    public int MallCount
    {
        get
        {
            int totalCount = 0;
            for (int i = 0; i < Count; i++)
            {
                TGroupedMall group = this[i];
                totalCount += group.MallList.Count;
            }
            return totalCount;
        }
    }
}
