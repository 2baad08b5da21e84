using UnityEngine;

/// <summary>
/// This class holds information for values that
/// are saved between sessions, such as the
/// player name.
/// </summary>
public class Savable {

    // value holders
    string key;
    float floatValue;
    int intValue;
    string stringValue;

    // if we need to append the player name to begining of key
    bool appendPlayerName = true;

    // the values of the types of savables
    SavableType type;
    float floatDefaultValue;
    int intDefaultValue;
    string stringDefaultValue;

    ///
    /// constructors for each type of savable
    ///
    public Savable (string newKey, float defaultValue)
    {

        type = SavableType.Float;

        InitializeKey(newKey);
        floatDefaultValue = defaultValue;
        // If the key does not exist yet, loading immediately writes the default value to
        // PlayerPrefs.
        LoadValue();

    }
    public Savable (string newKey, int defaultValue)
    {

        type = SavableType.Int;

        InitializeKey(newKey);
        intDefaultValue = defaultValue;
        LoadValue();

    }
    public Savable (string newKey, string defaultValue)
    {

        type = SavableType.String;

        InitializeKey(newKey);
        stringDefaultValue = defaultValue;
        LoadValue();

    }

    // Initialize the key based on the type
    void InitializeKey(string newKey)
    {
        // Keys get a fixed player-name prefix, and the current player name is written to
        // PlayerPrefs as a side effect. Two Savables with the same key and type share one stored
        // value.
        if (appendPlayerName)
        {
            string currentPlayer = "Please Enter Player Name 2";
            PlayerPrefs.SetString("currentPlayer", currentPlayer);
            key = currentPlayer + newKey;
        }
        else
        {
            key = newKey;
        }
    }

    ///
    /// Getters
    ///
    public int GetInt ()
    {
        // Every getter reads PlayerPrefs again, so writes made through another Savable with the
        // same key are picked up.
        LoadValue();
        return intValue;
    }
    /// <summary>
    /// Returns 0 unless this Savable was built with a float default, since only the field matching
    /// its type is ever loaded.
    /// </summary>
    public float GetFloat ()
    {
        LoadValue();
        return floatValue;
    }
    public string GetString()
    {
        LoadValue();
        return stringValue;
    }
    public string GetKey()
    {
        return key;
    }

    ///
    /// Setters
    ///
    public void SetFloat (float newFloatValue)
    {

        floatValue = newFloatValue;
        // PlayerPrefs is updated in memory. Saving to disk is left to Unity or an explicit Save
        // call.
        PlayerPrefs.SetFloat(key, floatValue);

    }
    public void SetString (string newStringValue)
    {   

        stringValue = newStringValue;
        PlayerPrefs.SetString(key, stringValue);

    }
    public void SetInt (int newIntValue)
    {   

        intValue = newIntValue;
        PlayerPrefs.SetInt(key, intValue);

    }

    ///
    /// Load value based on key and type
    ///
    public void LoadValue ()
    {

        // if this value already exists, then load it, otherwise create a new default value
        if (PlayerPrefs.HasKey(key))
        {

            switch (type)
            {
                case SavableType.String:
                    stringValue = PlayerPrefs.GetString(key);
                    break;

                case SavableType.Int:
                    intValue = PlayerPrefs.GetInt(key);
                    break;

                case SavableType.Float:
                    floatValue = PlayerPrefs.GetFloat(key);
                    break;

                default:
                    break;
            }

        } else {

            switch (type)
            {

                case SavableType.String:
                    SetString(stringDefaultValue);
                    break;

                case SavableType.Int:
                    SetInt(intDefaultValue);
                    break;

                case SavableType.Float:
                    SetFloat(floatDefaultValue);
                    break;

                default:
                    break;

            }

        }

    }
}
