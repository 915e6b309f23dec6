/*
 * Keeps the player's position, rotation, fuel, hp and money in nine static fields and in a
 * nine-line text file in the persistent data folder, one value per line in that fixed order. Awake
 * loads the file into the fields, first writing defaults with NewSave when the file is missing or
 * has a different line count. Save reads the live car through the CamCar component on this same
 * object, so Awake must have run on that object first to set me.
 */
using UnityEngine;
using System.IO;

public class save_progress : MonoBehaviour 
{
    public static float posx;
    public static float posy;
    public static float posz;
    public static float rotx;
    public static float roty;
    public static float rotz;
    public static float bnz;
    public static float hp;
    public static float money;

    /// <summary>
    /// Object carrying this component and CamCar; Save reaches the car through it.
    /// </summary>
    static GameObject me;

    void Awake()
    {
        me = gameObject;

        // Counts lines: the first read is not counted but the final null read is, so a nine-line
        // file gives 9 and an empty file gives 0.
        int countstr = 0;
        if (File.Exists(Application.persistentDataPath + "/saveplayer.n4e"))
        {
            StreamReader myread = new StreamReader(Application.persistentDataPath + "/saveplayer.n4e");
            string str = myread.ReadLine();
            while (str != null)
            {
                str = myread.ReadLine();
                countstr++;
            }
            myread.Close();
        }
            
        // Any other line count, including a partly written file, is replaced with defaults instead
        // of being parsed.
        if (File.Exists(Application.persistentDataPath + "/saveplayer.n4e") && countstr == 9 )
        {
            StreamReader myread = new StreamReader(Application.persistentDataPath + "/saveplayer.n4e");
            posx = System.Convert.ToSingle(myread.ReadLine());
            posy = System.Convert.ToSingle(myread.ReadLine());
            posz = System.Convert.ToSingle(myread.ReadLine());

            rotx = System.Convert.ToSingle(myread.ReadLine());
            roty = System.Convert.ToSingle(myread.ReadLine()); 
            rotz = System.Convert.ToSingle(myread.ReadLine());

            bnz = System.Convert.ToSingle(myread.ReadLine()); 
            hp = System.Convert.ToSingle(myread.ReadLine()); 
            money = System.Convert.ToSingle(myread.ReadLine()); 

            myread.Close();
        }
        else
        {
            // Writing the defaults first lets the same read code below fill the fields.
            NewSave();
            StreamReader myread = new StreamReader(Application.persistentDataPath + "/saveplayer.n4e");
            posx = System.Convert.ToSingle(myread.ReadLine());
            posy = System.Convert.ToSingle(myread.ReadLine());
            posz = System.Convert.ToSingle(myread.ReadLine());

            rotx = System.Convert.ToSingle(myread.ReadLine());
            roty = System.Convert.ToSingle(myread.ReadLine());
            rotz = System.Convert.ToSingle(myread.ReadLine());

            bnz = System.Convert.ToSingle(myread.ReadLine());
            hp = System.Convert.ToSingle(myread.ReadLine());
            money = System.Convert.ToSingle(myread.ReadLine());

            myread.Close();
        }
    }

    public static void Save()
    {
        if (File.Exists(Application.persistentDataPath + "/saveplayer.n4e"))
        {
            File.Delete(Application.persistentDataPath + "/saveplayer.n4e");
        }

        // The fields are updated from the live car before writing, so they hold the values just
        // saved.
        Vector3 vect = me.GetComponent<CamCar>().car.position;
        posx = vect.x;
        posy = vect.y;
        posz = vect.z;

        Vector3 vectr = me.GetComponent<CamCar>().car.rotation.eulerAngles;
        rotx = vectr.x;
        roty = vectr.y;
        rotz = vectr.z;

        bnz = me.GetComponent<CamCar>().car.GetComponent<engine>().kolvobnz;
        hp = me.GetComponent<CamCar>().car.GetComponent<crush>().hp;
        money = Money.klvmoney;

        // The file was deleted above, so this recreates it empty before the writer fills it.
        File.Create(Application.persistentDataPath + "/saveplayer.n4e").Close();
        StreamWriter myfile = new StreamWriter(Application.persistentDataPath + "/saveplayer.n4e");
        myfile.WriteLine(posx);
        myfile.WriteLine(posy);
        myfile.WriteLine(posz);
        myfile.WriteLine(rotx);
        myfile.WriteLine(roty);
        myfile.WriteLine(rotz);
        myfile.WriteLine(bnz);
        myfile.WriteLine(hp);
        myfile.WriteLine(money);

        myfile.Close();
    }

    public static void NewSave()
    {
        if (File.Exists(Application.persistentDataPath + "/saveplayer.n4e"))
        {
            File.Delete(Application.persistentDataPath + "/saveplayer.n4e");
        }

        File.Create(Application.persistentDataPath + "/saveplayer.n4e").Close();
        StreamWriter myfile = new StreamWriter(Application.persistentDataPath + "/saveplayer.n4e");
        // Defaults in read order: position (-404.5, 0.2, -1396.9), zero rotation, 70 fuel, 100 hp
        // and 30000 money.
        myfile.WriteLine(-404.5f);
        myfile.WriteLine(0.2f);
        myfile.WriteLine(-1396.9f);
        myfile.WriteLine(0);
        myfile.WriteLine(0);
        myfile.WriteLine(0);
        myfile.WriteLine(70);
        myfile.WriteLine(100);
        myfile.WriteLine(30000);

        myfile.Close();
    }
}
