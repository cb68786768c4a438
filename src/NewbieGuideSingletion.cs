/*
 * Plain-class singleton base whose Instance getter creates the single T on first access.
 */
using UnityEngine;

public abstract class NewbieGuideSingletion<T> where T : new()
{
    private static T instance;

    protected NewbieGuideSingletion() { }
    public static T Instance {
        get {
            if (instance == null)
                instance = new T();
            return instance;
        }
    }
}
