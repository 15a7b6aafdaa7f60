using UnityEngine;

// This holds the iterator an IAS object and their limit
public static class iasObject
{
    /// <summary>
    /// The iterator wraps after exceeding this, so indices run 0 through 7 inclusive.
    /// </summary>
    public const int MAX_ADS = 7; // Limit for the array
    public static IAS ias; // An ias object returned from the adPool getter
    public static int iterator = -1; // An iterator for the IAS objects

    // this method inserts the returned IAS into an ias object
    public static void insertIAS(IAS p_ias)
    {
        // Holds a single IAS; each call replaces the previous one.
        ias = p_ias;
    }

    // Advances the iterator, wrapping past the limit, and returns it
    public static int getIterator
    {
        // Every read advances the iterator: starting at -1, reads return 0, 1, ..., 7, then 0.
        get
        {
            iterator++;
            if (iterator > MAX_ADS)
            {
                iterator = 0;
            }
            return iterator;
        }
    }
}
