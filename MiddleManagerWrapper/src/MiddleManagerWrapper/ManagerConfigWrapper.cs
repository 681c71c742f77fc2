/*
 * Holds login, server, window-layout and Gantt colour settings in memory and stores them as a text
 * file with one value per line. The constructor sets defaults. Save always writes the newest
 * layout, version 4. Load reads lines in that same fixed order and accepts older layouts according
 * to the version number on the first line. Because Load and Save share one line order, a new
 * setting must go in the same position in both, with a version check in Load. Load returns false
 * on a missing or malformed required line, and some fields may already be overwritten by then.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace MiddleManagerWrapper
{
    public class ManagerConfigWrapper
    {
        /// <summary>
        /// Login values. passwordHash goes to disk only when savePassword is true.
        /// </summary>
        string userName;
        string passwordHash;
        bool savePassword;

        /// <summary>
        /// Connection values. Load rejects a file whose port line parses to 0, so port must be
        /// nonzero for a saved file to load again.
        /// </summary>
        string userFolder;
        string server;
        int port;
        bool useDefaultServer;

        bool showTurnInUsage;

        /// <summary>
        /// Window sizes, divider positions and flags, stored as plain integers. Load and Save
        /// handle them in a fixed order that differs from this declaration order: the attachment
        /// divider comes after the notes divider.
        /// </summary>
        int ganttColumnWidthType;
        int mainWindowWidth;
        int mainWindowHeight;
        int projectWindowWidth;
        int projectWindowHeight;
        int projectWindowAttachmentDividerLocation;
        int projectWindowDescriptionAndTopNotesDividerLocation;
        int projectWindowNotesDividerLocation;
        int ganttWindowWidth;
        int ganttWindowHeight;
        int showGroupAcknowledgeWindowFlag;
        int requestExtensionWindowX;
        int requestExtensionWindowY;
        int projectWindowPreferredX;
        int projectWindowPreferredY;

        /// <summary>
        /// Stored on disk as R,G,B lines in the order confirmed, unconfirmed, projected, expected.
        /// Alpha is not saved, so a translucent colour reloads opaque.
        /// </summary>
        Color ganttConfirmedColor;
        Color ganttUnconfirmedColor;
        Color ganttProjectedColor;
        Color ganttExpectedColor;

        public ManagerConfigWrapper()
        {
            useDefaultServer = true;
            showTurnInUsage = true;

            // Load sets this and the other layout integers to 0 for files older than version 2.
            // The default of 1 therefore survives only when Load is never called or fails before
            // it reaches the layout section.
            ganttColumnWidthType = 1;
            mainWindowWidth = 0;
            mainWindowHeight = 0;
            projectWindowWidth = 0;
            projectWindowHeight = 0;
            projectWindowNotesDividerLocation = 0;
            ganttWindowWidth = 0;
            ganttWindowHeight = 0;
            projectWindowAttachmentDividerLocation = 0;
            projectWindowDescriptionAndTopNotesDividerLocation = 0;
            showGroupAcknowledgeWindowFlag = 0;
            requestExtensionWindowX = 0;
            requestExtensionWindowY = 0;
            // Load replaces the preferred position only for version 3 and later files, so older
            // files keep 20,20 or whatever value was there before.
            projectWindowPreferredX = 20;
            projectWindowPreferredY = 20;

            ganttUnconfirmedColor = Color.Wheat;
            ganttConfirmedColor = Color.LightCyan;
            // This colour is computed rather than named. After a save and reload, every colour
            // comes back as unnamed RGB.
            ganttProjectedColor = ControlPaint.LightLight(Color.LightGray);
            ganttExpectedColor = Color.Maroon;
        }

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public string PasswordHash
        {
            get { return passwordHash; }
            set { passwordHash = value; }
        }

        public string UserFolder
        {
            get { return userFolder; }
            set { userFolder = value; }
        }

        public string Server
        {
            get { return server; }
            set { server = value; }
        }

        public bool SavePassword
        {
            get { return savePassword; }
            set { savePassword = value; }
        }

        public int Port
        {
            get { return port; }
            set { port = value; }
        }

        public bool UseDefaultServer
        {
            get { return useDefaultServer; }
            set { useDefaultServer = value; }
        }


        public bool ShowTurnInUsage
        {
            get { return showTurnInUsage; }
            set { showTurnInUsage = value; }
        }
        /// <summary>
        /// Backed by ganttColumnWidthType. The constructor default is 1, while a pre-version-2 file
        /// loads it as 0.
        /// </summary>
        public int GanttColumnWidth
        {
            get { return ganttColumnWidthType; }
            set { ganttColumnWidthType = value; }
        }
        public int MainWindowWidth
        {
            get { return mainWindowWidth; }
            set { mainWindowWidth = value; }
        }

        public int MainWindowHeight
        {
            get { return mainWindowHeight; }
            set { mainWindowHeight = value; }
        }
        public int ProjectWindowWidth
        {
            get { return projectWindowWidth; }
            set { projectWindowWidth = value; }
        }

        public int ProjectWindowHeight
        {
            get { return projectWindowHeight; }
            set { projectWindowHeight = value; }
        }
        public int ProjectWindowNotesDividerLocation
        {
            get { return projectWindowNotesDividerLocation; }
            set { projectWindowNotesDividerLocation = value; }
        }
        public int ProjectWindowAttachmentDividerLocation
        {
            get { return projectWindowAttachmentDividerLocation; }
            set { projectWindowAttachmentDividerLocation = value; }
        }
        public int ProjectWindowDescriptionAndTopNotesDividerLocation
        {
            get { return projectWindowDescriptionAndTopNotesDividerLocation; }
            set { projectWindowDescriptionAndTopNotesDividerLocation = value; }
        }
        public int GanttWindowWidth
        {
            get { return ganttWindowWidth; }
            set { ganttWindowWidth = value; }
        }
        public int GanttWindowHeight
        {
            get { return ganttWindowHeight; }
            set { ganttWindowHeight = value; }
        }
        public int ShowGroupAcknowledgeWindowFlag
        {
            get { return showGroupAcknowledgeWindowFlag; }
            set { showGroupAcknowledgeWindowFlag = value; }
        }
        public int RequestExtensionWindowX
        {
            get { return requestExtensionWindowX; }
            set { requestExtensionWindowX = value; }
        }
        public int RequestExtensionWindowY
        {
            get { return requestExtensionWindowY; }
            set { requestExtensionWindowY = value; }
        }
        public int ProjectWindowPreferredX
        {
            get { return projectWindowPreferredX; }
            set { projectWindowPreferredX = value; }
        }
        public int ProjectWindowPreferredY
        {
            get { return projectWindowPreferredY; }
            set { projectWindowPreferredY = value; }
        }
        public Color GanttConfirmedColor
        {
            get { return ganttConfirmedColor; }
            set { ganttConfirmedColor = value; }
        }
        public Color GanttUnconfirmedColor
        {
            get { return ganttUnconfirmedColor; }
            set { ganttUnconfirmedColor = value; }
        }
        public Color GanttProjectedColor
        {
            get { return ganttProjectedColor; }
            set { ganttProjectedColor = value; }
        }
        public Color GanttExpectedColor
        {
            get { return ganttExpectedColor; }
            set { ganttExpectedColor = value; }
        }

        /// <summary>
        /// Built on each access from the current user's application-data folder plus a fixed
        /// subfolder and file name. It is joined with backslashes, so the path assumes Windows
        /// separators.
        /// </summary>
        public static string DefaultConfigFile { get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Example Vendor\\Example Suite\\" + "MMConfig.txt"; } }

        /// <summary>
        /// Returns false when the file is missing or when a required line is absent or invalid:
        /// user name, Yes/No, the hash after Yes, server, port or user folder. Fields read before
        /// the failing line keep their new values. Missing optional trailing lines become 0 or keep
        /// their defaults. Exceptions from opening the file or from Color.FromArgb propagate to the
        /// caller.
        /// </summary>
        public bool Load(string configFile)
        {
            StreamReader reader = null;
            bool success = false;
            string line;

            if (!File.Exists(configFile))
            {
                success = false;
            }
            else
            {
                reader = new StreamReader(configFile);
                try
                {
                    // versionNo stays 0 when the first line is not a number, which marks the
                    // unversioned layout whose first line is the user name itself. For versions 1
                    // to 4 the user name is on the second line. Example: a file beginning "3" then
                    // "user1" gives versionNo 3 and userName "user1".
                    int versionNo = 0;
                    string firstLine = reader.ReadLine();
                    Int32.TryParse(firstLine, out versionNo);
                    if (versionNo < 1 || versionNo > 4)
                    {
                        userName = firstLine;
                    }

                    if (versionNo != 0)
                    {
                        userName = reader.ReadLine();
                    }
                    // null here means the file ended before a user name line.
                    if (userName != null)
                    {

                        string saveOrNot = reader.ReadLine();
                        if (saveOrNot != null)
                        {
                            // Only the exact strings Yes and No are accepted. Any other text,
                            // including different letter case, fails the load.
                            if (saveOrNot == "Yes")
                            {
                                passwordHash = reader.ReadLine();
                                if (passwordHash != null)
                                {
                                    savePassword = true;
                                }
                                else
                                {
                                    success = false;
                                    return success;
                                }
                            }
                            else if (saveOrNot == "No")
                            {
                                savePassword = false;
                                // After No, Save writes no hash line, so none is read here.
                                passwordHash = "";
                            }
                            else
                            {
                                success = false;
                                return success;
                            }

                            server = reader.ReadLine();
                            if (server != null)
                            {
                                line = reader.ReadLine();
                                if (line != null)
                                {
                                    // TryParse leaves port 0 for non-numeric text, so a
                                    // non-numeric port and a zero port both fail the load.
                                    Int32.TryParse(line, out port);
                                    if (port != 0)
                                    {
                                        userFolder = reader.ReadLine();
                                        if (userFolder != null)
                                        {
                                            string defaultServerLine = reader.ReadLine();
                                            // Only an exact match enables the default server. A
                                            // missing line (null) or Save's Don'tUseDefaultServer
                                            // text both give false.
                                            if (defaultServerLine == "UseDefaultServer")
                                            {
                                                useDefaultServer = true;
                                            }
                                            else
                                            {
                                                useDefaultServer = false;
                                            }

                                            string showTurnInOverdueFlagLine = reader.ReadLine();
                                            // This is the opposite rule from the line above: only
                                            // the exact negative text disables it, so a missing
                                            // line leaves it true.
                                            if (showTurnInOverdueFlagLine == "Don'tShowTurnInUsage")
                                            {
                                                showTurnInUsage = false;
                                            }
                                            else
                                            {
                                                showTurnInUsage = true;
                                            }


                                            // These are reset before parsing so that files older
                                            // than version 2, which lack these lines, load as 0
                                            // rather than keeping earlier values. The preferred
                                            // window position and the colours are not reset here.
                                            ganttColumnWidthType = 0;
                                            mainWindowWidth = 0;
                                            mainWindowHeight = 0;
                                            projectWindowWidth = 0;
                                            projectWindowHeight = 0;
                                            projectWindowNotesDividerLocation = 0;
                                            ganttWindowWidth = 0;
                                            ganttWindowHeight = 0;
                                            projectWindowAttachmentDividerLocation = 0;
                                            projectWindowDescriptionAndTopNotesDividerLocation = 0;
                                            showGroupAcknowledgeWindowFlag = 0;
                                            requestExtensionWindowX = 0;
                                            requestExtensionWindowY = 0;
                                            if (versionNo >= 2)
                                            {
                                                // Each TryParse sets its field to 0 when the line is
                                                // missing (null) or not a number. A truncated file
                                                // therefore still loads successfully, with zeros.
                                                // This read order matches Save, not the field
                                                // declarations.
                                                Int32.TryParse(reader.ReadLine(), out ganttColumnWidthType);
                                                Int32.TryParse(reader.ReadLine(), out mainWindowWidth);
                                                Int32.TryParse(reader.ReadLine(), out mainWindowHeight);
                                                Int32.TryParse(reader.ReadLine(), out projectWindowWidth);
                                                Int32.TryParse(reader.ReadLine(), out projectWindowHeight);
                                                Int32.TryParse(reader.ReadLine(), out projectWindowNotesDividerLocation);
                                                Int32.TryParse(reader.ReadLine(), out projectWindowAttachmentDividerLocation);
                                                Int32.TryParse(reader.ReadLine(), out projectWindowDescriptionAndTopNotesDividerLocation);
                                                Int32.TryParse(reader.ReadLine(), out ganttWindowWidth);
                                                Int32.TryParse(reader.ReadLine(), out ganttWindowHeight);
                                                Int32.TryParse(reader.ReadLine(), out showGroupAcknowledgeWindowFlag);
                                                Int32.TryParse(reader.ReadLine(), out requestExtensionWindowX);
                                                Int32.TryParse(reader.ReadLine(), out requestExtensionWindowY);

                                                if (versionNo >= 3)
                                                {
                                                    Int32.TryParse(reader.ReadLine(), out projectWindowPreferredX);
                                                    Int32.TryParse(reader.ReadLine(), out projectWindowPreferredY);
                                                }

                                                if (versionNo >= 4)
                                                {
                                                    const int GANTT_COLORS_COUNT = 4;
                                                    for (int i = 0; i < GANTT_COLORS_COUNT; i++)
                                                    {
                                                        // The fallback grey for colour i is (i+1)/4 of 255,
                                                        // truncated: 63, 127, 191 and 255 for i = 0 to 3.
                                                        int defaultR = (int)((((float)i + 1) / ((float)GANTT_COLORS_COUNT)) * 255);
                                                        int defaultG = defaultR;
                                                        int defaultB = defaultR;
                                                        int r = defaultR;
                                                        int g = defaultG;
                                                        int b = defaultB;
                                                        string rgbLine = reader.ReadLine();
                                                        if (rgbLine != null)
                                                        {
                                                            char[] delim = { ',' };
                                                            string[] rgb = rgbLine.Split(delim);
                                                            // The fallback grey is kept only when the line is
                                                            // missing or does not split into exactly three
                                                            // parts. With three parts, any part that fails to
                                                            // parse becomes 0. Example: "10,x,30" gives (10, 0,
                                                            // 30).
                                                            if (rgb.Length == 3)
                                                            {
                                                                Int32.TryParse(rgb[0], out r);
                                                                Int32.TryParse(rgb[1], out g);
                                                                Int32.TryParse(rgb[2], out b);
                                                            }
                                                        }
                                                        switch (i)
                                                        {
                                                            case 0:
                                                                // Color.FromArgb throws ArgumentException when a
                                                                // component is outside 0 to 255, which ends Load
                                                                // with an exception instead of a false result.
                                                                ganttConfirmedColor = Color.FromArgb(r, g, b);
                                                                break;
                                                            case 1:
                                                                ganttUnconfirmedColor = Color.FromArgb(r, g, b);
                                                                break;
                                                            case 2:
                                                                ganttProjectedColor = Color.FromArgb(r, g, b);
                                                                break;
                                                            case 3:
                                                                ganttExpectedColor = Color.FromArgb(r, g, b);
                                                                break;
                                                        }
                                                    }
                                                }
                                            }
                                            // Reached only after every required line has parsed.
                                            // Optional lines never fail the load.
                                            success = true;
                                        }
                                        else
                                        {
                                            success = false;
                                            return success;
                                        }
                                    }
                                    else
                                    {
                                        success = false;
                                        return success;
                                    }
                                }
                                else
                                {
                                    success = false;
                                    return success;
                                }
                            }
                            else
                            {
                                success = false;
                                return success;
                            }
                        }
                        else
                        {
                            success = false;
                            return success;
                        }
                    }
                    else
                    {
                        success = false;
                        return success;
                    }
                }
                finally
                {
                    // Also runs for every early return inside the try, so the file is closed on
                    // failure too.
                    reader.Dispose();
                }
            }
            return success;
        }

        /// <summary>
        /// Creates the containing directory if needed, then writes the full version 4 layout over
        /// any existing file. The line order here must match what Load reads.
        /// </summary>
        public void Save(string configFile)
        {
            if (!Directory.Exists(Path.GetDirectoryName(configFile)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(configFile));
            }

            StreamWriter writer = null;
            Color color;
            int i;
            writer = new StreamWriter(configFile);
            try
            {
                // Always version 4, so a saved file carries every optional section. Load treats 1
                // through 4 as versioned layouts.
                writer.WriteLine(4);
                // A null user name is written as an empty line. Load reads that back as an empty
                // string rather than as end of file.
                writer.WriteLine(userName);
                if (savePassword)
                {
                    writer.WriteLine("Yes");
                    writer.WriteLine(passwordHash);
                }
                else
                {
                    // No hash line follows No, which matches Load.
                    writer.WriteLine("No");
                }
                writer.WriteLine(server);
                // Load fails on a port of 0, so a file saved with the default port will not load
                // back.
                writer.WriteLine(port);
                writer.WriteLine(userFolder);
                if (useDefaultServer)
                {
                    writer.WriteLine("UseDefaultServer");
                }
                else
                {
                    // Load checks only for the exact UseDefaultServer text, so this line only
                    // needs to differ from it.
                    writer.WriteLine("Don'tUseDefaultServer");
                }

                if (showTurnInUsage)
                {
                    writer.WriteLine("ShowTurnInUsage");
                }
                else
                {
                    writer.WriteLine("Don'tShowTurnInUsage");
                }
                writer.WriteLine(ganttColumnWidthType);
                writer.WriteLine(mainWindowWidth);
                writer.WriteLine(mainWindowHeight);
                writer.WriteLine(projectWindowWidth);
                writer.WriteLine(projectWindowHeight);
                writer.WriteLine(projectWindowNotesDividerLocation);
                writer.WriteLine(projectWindowAttachmentDividerLocation);
                writer.WriteLine(projectWindowDescriptionAndTopNotesDividerLocation);
                writer.WriteLine(ganttWindowWidth);
                writer.WriteLine(ganttWindowHeight);
                writer.WriteLine(showGroupAcknowledgeWindowFlag);
                writer.WriteLine(requestExtensionWindowX);
                writer.WriteLine(requestExtensionWindowY);
                writer.WriteLine(projectWindowPreferredX);
                writer.WriteLine(projectWindowPreferredY);

                // Four colours in the fixed order confirmed, unconfirmed, projected, expected,
                // matching the switch in Load's version 4 section.
                int COLOR_COUNT = 4;
                for (i = 0; i < COLOR_COUNT; i++)
                {
                    color = new Color();
                    switch (i)
                    {
                        case 0:
                            color = ganttConfirmedColor;
                            break;
                        case 1:
                            color = ganttUnconfirmedColor;
                            break;
                        case 2:
                            color = ganttProjectedColor;
                            break;
                        case 3:
                            color = ganttExpectedColor;
                            break;
                    }
                    // Only R, G and B are written. Load rebuilds each colour with
                    // Color.FromArgb(r, g, b), which gives full alpha.
                    writer.WriteLine(color.R + "," + color.G + "," + color.B);
                }
            }
            finally
            {
                // Disposing flushes the buffered text to the file. Without it, the file could be
                // left empty or cut short.
                writer.Dispose();
            }
        }
    }
}
