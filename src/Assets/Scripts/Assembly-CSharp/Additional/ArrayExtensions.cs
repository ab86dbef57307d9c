/*
 * Extension helpers that pick random elements from arrays and lists, check whether an array
 * contains an item while skipping null entries (used to avoid duplicate picks), and list a
 * Transform's direct children.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ArrayExtensions
{
    public static T RandomItem<T>(this T[] array)
    {
            // Unity's integer Random.Range excludes the upper bound, so any index from 0 to Length
            // - 1 can come out.
            return array[UnityEngine.Random.Range(0, array.Length)];
    }

    public static T RandomItem<T>(this List<T> list)
    {
            // An empty list gives default(T) instead of being indexed.
            return list.Count == 0 ? default(T) : list[UnityEngine.Random.Range(0, list.Count)];
    }

    public static T[] RandomArray<T>(this T[] array, int count)
	{
		T[] randomArray = new T[count];
		for(int i = 0; i < count; i++)
		{
			// Distinct picks are drawn only when count is below the array length, for example 3 of
			// 5. Asking for 5 or more of 5 allows repeats.
			if(count < array.Length)
			{
				T tmp = array.RandomItem();
				while(randomArray.Contains(tmp))
				{
					tmp = array.RandomItem();
				}
				randomArray[i] = tmp;
			}
			else
			{
				randomArray[i] = array.RandomItem();
			}
		}
		return randomArray;
	}

	public static T[] RandomArray<T>(this T[] array, int count, bool canRepeat)
	{
		T[] randomArray = new T[count];
		for(int i = 0; i < count; i++)
		{
			if(count < array.Length)
			{
				T tmp = array.RandomItem();
				if(canRepeat == false)
				{
					while(randomArray.Contains(tmp))
					{
						tmp = array.RandomItem();
					}
				}
				randomArray[i] = tmp;
			}
			else
			{
				randomArray[i] = array.RandomItem();
			}
		}
		return randomArray;
	}


	public static bool Contains<T>(this T[] array, T obj)
	{
		for(int i = 0; i < array.Length; i++)
		{
			if(array[i] != null && array[i].Equals(obj))
			{
				return true;
			}
		}
		return false;
	}

	public static Transform[] Childs(this Transform transform)
	{
		Transform[] childs = new Transform[transform.childCount];
		for(int i = 0; i < transform.childCount; i++)
		{
			childs[i] = transform.GetChild(i);
		}
		return childs;
	}
}
