/*
 * Writes Game.current to savedGames.gd under the persistent data path with BinaryFormatter and
 * reads it back into Game.current. Load does nothing when the file is missing, leaving
 * Game.current as it was, which callers check for null. Reading goes through a binder that accepts
 * only the game's own types and the array types they hold.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public static class SaveLoad
{
    public static Game savedGames;

    public static void Save()
    {
        // Save writes whatever Game.current holds at call time, so callers set it first.
        savedGames = Game.current;
        BinaryFormatter bf = new BinaryFormatter();
        using FileStream file = File.Create(Application.persistentDataPath + "/savedGames.gd"); 
        bf.Serialize(file, SaveLoad.savedGames);
        file.Close();
        Debug.Log("saved");

    }

    public static void Load()
    {
         if(File.Exists(Application.persistentDataPath + "/savedGames.gd")) 
         {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveGameBinder();
            Debug.Log(Application.persistentDataPath);
            using FileStream file = File.Open(Application.persistentDataPath + "/savedGames.gd", FileMode.Open);
            savedGames = (Game)bf.Deserialize(file);
            file.Close();
            Game.current = savedGames;
         }       
    }

    sealed class SaveGameBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Types are matched by full name only; assemblyName is ignored, and any other type
            // throws.
            if (typeName == typeof(Game).FullName) return typeof(Game);
            if (typeName == typeof(Character).FullName) return typeof(Character);
            if (typeName == typeof(int[,]).FullName) return typeof(int[,]);
            if (typeName == typeof(int[]).FullName) return typeof(int[]);
            if (typeName == typeof(string[]).FullName) return typeof(string[]);
            if (typeName == typeof(bool[]).FullName) return typeof(bool[]);
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }
}
