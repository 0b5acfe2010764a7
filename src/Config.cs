using System;
using System.IO;
using System.Windows.Forms;

namespace JobsV
{
    public class Config
    {
        /**
         * JobsV config file should be in scripts > JobsV.config
         */

        public String path = Path.Combine("scripts", "JobsV.config");

        private bool start_amount_bool;

        private bool display_hud;

        private Keys loadKey;

        private int startamount;

        private Keys interactKey;

        private Keys hudkey;

        private Keys saveKey;

        private bool autoSave;

        public bool EnableStartAmount
        {
            get
            {
                if (File.Exists(path))
                {
                    return Boolean.Parse(GetLine(2));
                }
                else
                {
                    return false;
                }
            }
            set
            {
                start_amount_bool = value;
            }
        }

        public int StartAmount
        {
            get
            {
                if (File.Exists(path))
                {
                    return int.Parse(GetLine(4));
                }
                else
                {
                    return 1000;
                }
            }
            set
            {
                startamount = value;
            }
        }
        public Keys InteractKey
        {
            get
            {
                if (File.Exists(path))
                {
                    // Key names parse case-insensitively, so both return and Return give
                    // Keys.Return. Numeric text also parses, as the matching enum value.
                    return (Keys)Enum.Parse(typeof(Keys), GetLine(6), true);
                }
                else
                {
                    return Keys.Return;
                }
            }
            set
            {
                interactKey = value;
            }
        }

        public Keys SaveDataKey
        {
            get
            {
                if (File.Exists(path))
                {
                    return (Keys)Enum.Parse(typeof(Keys), GetLine(12), true);
                }
                else
                {
                    return Keys.K;
                }
            }
            set
            {
                saveKey = value;
            }
        }

        public Keys LoadKey
        {
            get
            {
                if (File.Exists(path))
                {
                    return (Keys)Enum.Parse(typeof(Keys), GetLine(14), true);
                }
                else
                {
                    return Keys.F11;
                }
            }
            set
            {
                loadKey = value;
            }
        }

        public bool DisplayHUD
        {
            get
            {
                if (File.Exists(path))
                {
                    return Boolean.Parse(GetLine(8));
                }
                else
                {
                    return true;
                }
            }
            set
            {
                display_hud = value;
            }
        }
        public String GetLine(int line)
        {
            using (var sr = new StreamReader(path))
            {
                for (int i = 1; i < line; i++)
                    sr.ReadLine();
                return sr.ReadLine();
            }
        }

        public Keys HUDKey
        {
            get
            {
                if (File.Exists(path))
                {
                    return (Keys)Enum.Parse(typeof(Keys), GetLine(10), true);
                }
                else
                {
                    // Without a file, the HUD key defaults to K, the same as the save-data key
                    // default.
                    return Keys.K;
                }
            }
            set
            {
                hudkey = value;
            }
        }

        public bool AutoSave
        {
            get
            {
                if (File.Exists(path))
                {
                    return Boolean.Parse(GetLine(16));
                }
                else
                {
                    return true;
                }
            }
            set
            {
                autoSave = value;
            }
        }
    }
}
