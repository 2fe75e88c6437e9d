/*
 * Stores polaroid photos in PlayerPrefs and image files. The prefs keep a list of photo ids, plus
 * a frame id and caption for each photo, and each image sits as a JPEG under the persistent data
 * path. GetAllPics parses the id list and builds each picture through GetPicById, which reads that
 * picture's prefs and file. AddPicId appends an id to the list, and NewPicId reads and writes a
 * stored id value.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;

public class PolaroidPicture
{
    public int picId;
    public int frameId;
    public string picText;
    public Texture2D picTexture;
}

public class PhotoBoothDb
{
    public static List<PolaroidPicture> GetAllPics()
    {
        List<PolaroidPicture> res = new List<PolaroidPicture>();
        List<int> ids = GetPicIds();
        for (int i = 0; i < ids.Count; i ++)
        {
            int id = ids[i];

            res.Add(GetPicById(id));
        }

        return res;
    }

    public static PolaroidPicture GetPicById(int id)
    {
		// Keys are suffixed with the id; a picture with no saved prefs gets frame 0 and the
		// "#cheetah" caption.
		return new PolaroidPicture () {
			picId = id,
			frameId = PlayerPrefs.GetInt ("velnotia_frame_for_pic_" + id, 0),
            picText = PlayerPrefs.GetString("velnotia_text_for_pic_" + id, "#cheetah"),
			picTexture = LoadTexForPic (id)
		};
    }
    
    public static int NewPicId
    {
        get { return PlayerPrefs.GetInt("velnotia_booth_id", 0); }
        set { PlayerPrefs.SetInt("velnotia_booth_id", value); }
    }

    public static string PicIdsList
    {
        get { return PlayerPrefs.GetString("velnotia_booth_pic_ids", string.Empty); }
        set { PlayerPrefs.SetString("velnotia_booth_pic_ids", value); }
    }

    static List<int> GetPicIds()
    {
        List<int> res = new List<int>();
        string str = PicIdsList;
        var parts = str.Split(';');
        // Every id ends with ';', so Split leaves an empty last part that is skipped: "3;7;" gives
        // 3 and 7, and an empty list gives none.
        for (int i = 0; i < parts.Length - 1; i ++)
        {
            string s = parts[i];
            int id = System.Convert.ToInt32(s);
            res.Add(id);
        }

        return res;
    }

    public static void AddPicId(int id)
    {
        PicIdsList += id + ";";
    }

    static void RemovePicId(int id)
    {
        var ids = GetPicIds();
        // Only the first matching id is removed.
        ids.Remove(id);

        string str = string.Empty;
        for (int j = 0; j < ids.Count; j++)
        {
            str += ids[j] + ";";
        }
        PicIdsList = str;
    }

    public static string GetFilenameForId(int id)
    {
        return "polaroid_pic_" + id + ".jpg";
    }

    public static string GetPathForId(int id)
    {
        return Path.Combine(Application.persistentDataPath, GetFilenameForId(id));
    }

    public static Texture2D LoadTexForPic(int picId)
    {
        string path = GetPathForId(picId);
		Texture2D tex = null;
		// A missing file leaves the texture null.
		if (File.Exists(path))
		{
			var fileContent = File.ReadAllBytes(path);
			// The 2x2 size is a placeholder; LoadImage resizes the texture to the decoded image.
			tex = new Texture2D(2, 2);
			tex.LoadImage(fileContent);
		}

        return tex;
    }
}

public class PicView : MonoBehaviour
{
    public Text text;
    public Image image;
    public Image frame;

    public PolaroidPicture picData;
    

    // Use this for initialization
    void Start ()
    {
    }
}
