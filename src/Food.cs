/*
 * Makes any object edible. Check attaches Food on demand, and Eat adds damage divided by size to
 * the progress until the object is consumed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Food : MonoBehaviour
{
    public static Food Check(GameObject target)
    {
        if (target == null)
            return null;
        var food = target.GetComponent<Food>();
        if (food == null)
        {
            food = target.AddComponent<Food>();
            var animal = target.GetComponent<Animal>();
            if (animal != null)
            {
                // AddComponent runs Awake first, so this replaces the renderer-based size with the
                // Animal's size.
                food.size = animal.size;
                if (animal.GetAbility<BossAbility>() != null)
                {
                    food.isSpecial = true;
                }
            }
        }
        return food;
    }

    public bool isSpecial;

    public float size;
    public float progress;
    public List<Collider> colliders;

    void Awake()
    {
        var renderers = GetComponentsInChildren<Renderer>();
        foreach (var renderer in renderers)
        {
            size += renderer.bounds.size.magnitude;
        }
        colliders = new List<Collider>(GetComponentsInChildren<Collider>());
        // Trigger colliders are removed, and i steps back after each removal so the next item
        // isn't skipped. SetTrigger then touches only the solid colliders.
        for (int i = 0; i < colliders.Count; i++)
        {
            if (colliders[i].isTrigger)
            {
                colliders.RemoveAt(i);
                i--;
            }
        }
    }

    public float Eat(EatAbility target, float damage)
    {
        // Returns the share of progress added by this bite, capped at 1. With size 4, progress 0.9
        // and damage 2, progress becomes 1.4 and the return is 0.1.
        var oldProgress = progress<1? progress : 1;
        if(progress < 1)  {
            progress += damage / size;
            // On reaching 1, Ate is called, the object is moved far away, and it is destroyed a
            // second later.
            if(progress >= 1) {
				target.Ate(size);
                transform.position = Vector3.down * -999999f;
                Destroy(gameObject, 1f);
            }
        }
        var newProgress = progress<1 ? progress : 1;
        return newProgress - oldProgress;
    }

    public void SetTrigger(bool isTrigger)
    {
        foreach (var collider in colliders)
        {
            collider.isTrigger = isTrigger;
        }
    }
}
