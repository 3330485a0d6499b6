/*
 * Caches the signed-in player's and friends' profile data and avatar images on disk, and holds
 * them in memory on one shared instance. init must run first so the cache folder and its friends
 * subfolder exist. downloadAvatarsOnFiles reads back what the update methods wrote, pairing each
 * "<id>Info" file (a BinaryFormatter-serialized UserInformation) with its "<id>Avatar" PNG. The
 * update methods replace the in-memory copies and rewrite the files only while signed in. Friend
 * updates wipe the friends folder first and raise an event when done.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;


public class AvatarsStorage
{
    public UserInformation me;
    private static AvatarsStorage _instance;
    public List<UserInformation> friends = new List<UserInformation>();
    /// <summary>
    /// Ends with a slash so file names are appended directly; init builds the same folder path
    /// without it.
    /// </summary>
    private string _prefixPath = Application.persistentDataPath + "/FacebookInfo/";

    public AvatarsStorage()
    {}

    /// <summary>
    /// Created on first access and reused for the rest of the process.
    /// </summary>
    public static AvatarsStorage Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AvatarsStorage();
            }
            return _instance; 
        }
    }

    public void init()
    {
        if (!Directory.Exists(Application.persistentDataPath + "/FacebookInfo"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/FacebookInfo");
        }

        if (!Directory.Exists(_prefixPath + "friends"))
        {
            Directory.CreateDirectory(_prefixPath + "friends");
        }
    }
    
    /// <summary>
    /// Downloads the avatars on files.
    /// Structure of FacebookInfo folder:
    /// folder friends/then containes two files for each person with that person id:
    /// id-s of people to know to which person we want to get info!
    /// <id>Info contains information about user
    /// <id>Avatar contains avatar of user with this <id>
    /// also near friends folder we will have  meInfo <id>Info and meAvatar <id>Avatar
    /// </summary>
    public void downloadAvatarsOnFiles()
    {
        string pathPlayerInfo = _prefixPath + "meInfo";
        string pathPlayerAvatar = _prefixPath + "meAvatar";

        UserInformation meInfo = null;

        // Both files must exist. If deserializing or loading the image throws, meInfo is reset to
        // null and the current me is kept.
        if(File.Exists(pathPlayerInfo) && File.Exists(pathPlayerAvatar))
        {
            try{
                using (FileStream fs = new FileStream(pathPlayerInfo, FileMode.Open))
                {
                    var bf = new BinaryFormatter();
                    meInfo = new UserInformation((UserInformation)bf.Deserialize(fs));
                }
                meInfo.avatar = new Texture2D(64,64);
                meInfo.avatar.LoadImage(File.ReadAllBytes(pathPlayerAvatar));
            }catch{
                Debug.LogWarning(FBConsts.TAG_ERROR + "Me Info and Avatars not parse");
                meInfo = null;
            }
        }


        List<UserInformation> resultFriends = new List<UserInformation>();
		string[] fileArray = Directory.GetFiles(_prefixPath + "friends/");
       
	    foreach(string filePath in fileArray){
			// Leaves the bare file name, e.g. ".../friends/42Info" becomes "42Info"; matching is
			// by substring, not suffix.
			string cleanName = filePath.Replace(_prefixPath + "friends/", string.Empty);
	        if (cleanName.Contains("Info"))
	        {                        
	            using (var fs = new FileStream(filePath, FileMode.Open))
	            {
	                var bf = new BinaryFormatter();
	                try{
	                    resultFriends.Add((UserInformation)bf.Deserialize(fs));
	                }catch{
						Debug.LogWarning(FBConsts.TAG_ERROR + "Friend Info not Deserialize: " + cleanName);
	                }
	            }
	        }
	    }

		
		// A second pass runs after every Info file is loaded, so directory order between Info and
		// Avatar files does not matter.
		foreach(string filePath in fileArray){
			string nameFile = filePath.Replace(_prefixPath + "friends/", string.Empty);
	        if (nameFile.Contains("Avatar"))
	        {
				// The id is the file name without "Avatar", e.g. "42Avatar" gives "42". An avatar
				// with no matching Info is only logged.
				UserInformation current = resultFriends.Find(x => x.id == nameFile.Replace("Avatar", string.Empty));
				if(current != null){
		            current.avatar = new Texture2D(64,64);
		            current.avatar.LoadImage(File.ReadAllBytes(filePath));
				}else{
					Debug.LogWarning(FBConsts.TAG_ERROR + "Not found info for avatar");
				}
			}
		}
		
		// Friends whose avatar file was missing are dropped entirely.
		resultFriends.RemoveAll(ui => ui.avatar == null);
		
		if(meInfo != null)
           me = new UserInformation(meInfo);
        
        // An empty result leaves the friends already in memory untouched rather than clearing
        // them.
        if(resultFriends.Count != 0)
           friends = new List<UserInformation>(resultFriends);

    }

    /// <summary>
    /// Updates the me avatars.
    /// </summary>
    /// <param name="newMe">New me.</param>
    public void updateMeAvatars(UserInformation newMe)
    {
        // When not signed in, neither memory nor disk changes.
        if (GlobalDataKeeper.runtime.isSignedIn == false)
            return;

        me = new UserInformation(newMe);

        // UserInformation to byte[]
        MemoryStream ms = new MemoryStream();
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(ms, me);
        byte[] valuesBytes = ms.ToArray();

        string pathValues = _prefixPath + "meInfo";
        File.WriteAllBytes(pathValues, valuesBytes);

        // Avatar to byte[]
        byte[] avatarBytes = me.avatar.EncodeToPNG();

        string pathAvatar = _prefixPath + "meAvatar";
        File.WriteAllBytes(pathAvatar, avatarBytes);
    }

    /// <summary>
    /// Updates the friend avatars.
    /// </summary>
    /// <param name="newFriends">New friends.</param>
    public void updateFriendAvatars(List<UserInformation> newFriends)
    {
        if (GlobalDataKeeper.runtime.isSignedIn == false)
            return;
        
        friends = new List<UserInformation>(newFriends);

		// Clearing first ensures friends absent from the new list leave no stale files; a failure
		// partway leaves only some friends on disk.
		deleteFilesFriendInfo();
		
        foreach (var friend in friends)
        {
            // UserInformation to byte[]
            MemoryStream ms = new MemoryStream();
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(ms, friend);
            byte[] valuesBytes = ms.ToArray();
            
            string pathValues = _prefixPath + "friends/" + friend.id + "Info";
            File.WriteAllBytes(pathValues, valuesBytes);

            // Avatar to byte[]
            byte[] avatarBytes = friend.avatar.EncodeToPNG();

            string pathAvatar = _prefixPath + "friends/" + friend.id + "Avatar";
            File.WriteAllBytes(pathAvatar, avatarBytes);
        }

		// Raised only after every friend's files have been written.
		EventDispatcher.Instance.Dispatch("FBFriendsDonwloaded", new EventArgs());
    }
	
	public void logoutFacebook(){
		// The player's own meInfo and meAvatar files stay on disk, so a later
		// downloadAvatarsOnFiles can restore me.
		deleteFilesFriendInfo();
		friends.Clear();
		me = null;
	}

	private void deleteFilesFriendInfo(){
		string[] fileArray = Directory.GetFiles(_prefixPath + "friends/");
		foreach(string fileName in fileArray){
	        File.Delete (fileName);
		}
	}
}
