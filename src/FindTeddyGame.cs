using System;
using System.Linq;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace FindTeddy
{
    public class FindTeddyGame : Microsoft.Xna.Framework.Game
    {
        public string VERSION_STRING = "1.2";

        private static string STORAGE_TITLE = "FindTeddy";
        private static string SAVED_DATA_FILE_NAME = "saveddata.xml";
        private int FULL_SCREEN_W = 1280;
        private int FULL_SCREEN_H = 720;
        private int SAFE_X = 128;
        private int SAFE_Y = 72;
        private int SAFE_W = 1024;
        private int SAFE_H = 576;
        private int DATA_COL_W = 448;
        private int GAMER_PICTURE_SIZE = 64;
        public DialogMessages DialogMessages { get { return dialogMessages; } }

        public int SafeX { get { return SAFE_X; } }

        public int SafeY { get { return SAFE_Y; } }

        public int SafeW { get { return SAFE_W; } }

        public int SafeH { get { return SAFE_H; } }

        public int CentreX { get { return SAFE_X + SAFE_W/2; } }

        public int CentreY { get { return SAFE_Y + SAFE_H/2; } }

        public int DataColCentreX { get { return SAFE_X + SAFE_W - DATA_COL_W / 2; } }

        public int DataColLeftX { get { return DataColCentreX - 15 - 199; } }

        public int ViewportX { get { return GraphicsDevice.Viewport.X; } }

        public int ViewportY { get { return GraphicsDevice.Viewport.Y; } }

        public int ViewportWidth { get { return GraphicsDevice.Viewport.Width; } }

        public int ViewportHeight { get { return GraphicsDevice.Viewport.Height; } }

        public bool IsLoadingContent { get { return loadingContent; } }

        public SpriteFont Font { get { return spriteFont; } }

        public Texture2D T2DWhite { get { return t2dWhite; } }

        public Texture2D T2DButtonA { get { return t2dButtonA; } }

        public Texture2D T2DButtonB { get { return t2dButtonB; } }

        public Texture2D T2DButtonX { get { return t2dButtonX; } }

        public Texture2D T2DButtonY { get { return t2dButtonY; } }

        public Texture2D T2DLogo { get { return t2dLogo; } }

        public SavedData SavedData { get { return savedData; } }

        public Player Player { get { return player; } }

        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        private SpriteFont spriteFont;
        private Texture2D t2dWhite;
        private Texture2D t2dButtonA;
        private Texture2D t2dButtonB;
        private Texture2D t2dButtonX;
        private Texture2D t2dButtonY;
        private Texture2D t2dUnknownGamerPic;
        private Texture2D t2dLogo;
        private Texture2D t2dTrialVersion;

        private InputStates inputStates;

        private StorageDevice storageDevice;
        private SavedData savedData;

        private Background background;
        private ScreenSplash splashScreen;
        private ScreenMainMenu mainMenuScreen;
        private ScreenPlay playScreen;
        private ScreenBuild buildScreen;
        private ScreenCredits creditsScreen;
        private ScreenOptions optionsScreen;
        private ScreenHelp helpScreen;
        private ScreenExitTrial exitTrialScreen;
        private ScreenDebug debugScreen;
        
        private ScreenBaseClass currentScreen;
        private ScreenBaseClass nextScreen;

        private volatile bool loadingContent = false;

        private int screen_move_pos1 = -70;
        private int screen_move_delta1 = 30;
        private int screen_move_pos2 = 50;
        private int screen_move_delta2 = 10;
        private int screen_move_delta3 = 5;
        private int screen_move_offset;
        private int screen_moving_to_pos;

        private DialogMessages dialogMessages;
        Player player = null;

        public FindTeddyGame()
        {
            Content.RootDirectory = "Content";
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = FULL_SCREEN_W;
            graphics.PreferredBackBufferHeight = FULL_SCREEN_H;
        }

        protected override void Initialize()
        {
            background = new Background(this);
            splashScreen = new ScreenSplash(this);
            mainMenuScreen = new ScreenMainMenu(this);
            playScreen = new ScreenPlay(this);
            buildScreen = new ScreenBuild(this);
            creditsScreen = new ScreenCredits(this);
            optionsScreen = new ScreenOptions(this);
            helpScreen = new ScreenHelp(this);
            exitTrialScreen = new ScreenExitTrial(this);
            debugScreen = new ScreenDebug(this);

            inputStates = new InputStates();
            dialogMessages = new DialogMessages(this);

            Components.Add(new GamerServicesComponent(this));

            savedData = new SavedData();

            base.Initialize();
        }

        protected override void LoadContent()
        {
            SoundManager.Initialize();

            spriteBatch = new SpriteBatch(GraphicsDevice);

            spriteFont = Content.Load<SpriteFont>("fonts\\FindTeddySpriteFont");
            t2dLogo = Content.Load<Texture2D>("orts\\logo");
            t2dTrialVersion = Content.Load<Texture2D>("orts\\trialversion");
            t2dWhite = new Texture2D(GraphicsDevice, 1, 1);
            t2dWhite.SetData(new Color[] { Color.White });
            background.loadContent(Content, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height, t2dWhite);
            splashScreen.loadContent(Content);

            currentScreen = splashScreen;

            loadingContent = true;
            Thread thread = new Thread(new ThreadStart(loadContentRun));
            thread.Start();
        }

        private void loadContentRun()
        {
            t2dUnknownGamerPic = Content.Load<Texture2D>("orts\\unknowngamer");
            t2dButtonA = Content.Load<Texture2D>("controller\\xboxControllerButtonA");
            t2dButtonB = Content.Load<Texture2D>("controller\\xboxControllerButtonB");
            t2dButtonX = Content.Load<Texture2D>("controller\\xboxControllerButtonX");
            t2dButtonY = Content.Load<Texture2D>("controller\\xboxControllerButtonY");

            DialogMessage.loadContent(Content);
            DrawHelper.loadContent(Content, t2dWhite);
            Teddy.loadContent(Content, t2dWhite);

            mainMenuScreen.loadContent(Content);
            playScreen.loadContent(Content);
            buildScreen.loadContent(Content);
            creditsScreen.loadContent(Content);
            optionsScreen.loadContent(Content);
            helpScreen.loadContent(Content);
            exitTrialScreen.loadContent(Content);
            debugScreen.loadContent(Content);

            loadingContent = false;
        }

        protected override void UnloadContent()
        {
        }

        protected override void Update(GameTime gameTime)
        {
            if (nextScreen != null)
            {
                if (screen_moving_to_pos == 1)
                {
                    screen_move_offset -= screen_move_delta1;
                    if (screen_move_offset <= screen_move_pos1)
                    {
                        screen_moving_to_pos = 2;
                    }
                }
                else if (screen_moving_to_pos == 2)
                {
                    screen_move_offset += screen_move_delta2;
                    if (screen_move_offset >= screen_move_pos2)
                    {
                        screen_moving_to_pos = 3;
                    }
                }
                else
                {
                    screen_move_offset -= screen_move_delta3;
                    if (screen_move_offset <= 0)
                    {
                        currentScreen = nextScreen;
                        nextScreen = null;
                    }
                }
            }
            else
            {
                inputStates.updateStates();
                if (dialogMessages.isMessageToShow())
                {
                    dialogMessages.update(gameTime, inputStates);
                }
                else
                {
                    currentScreen.update(gameTime, inputStates);
                }
            }
            background.update();
            SoundManager.update();
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            background.draw(spriteBatch);
            if (nextScreen != null)
            {
                int offset1 = screen_move_offset - FULL_SCREEN_W;
                int offset2 = screen_move_offset;
                if (nextScreen == mainMenuScreen)
                {
                    offset1 = FULL_SCREEN_W - screen_move_offset;
                    offset2 = -screen_move_offset;
                }
                currentScreen.draw(gameTime, spriteBatch, offset1);
                nextScreen.draw(gameTime, spriteBatch, offset2);
            }
            else
            {
                currentScreen.draw(gameTime, spriteBatch);
                dialogMessages.drawNextMessage(spriteBatch);
            }
            spriteBatch.End();

            base.Draw(gameTime);
        }

        public void moveToScreen(string s)
        {
            if (s == "MainMenu")
            {
                nextScreen = mainMenuScreen;
            }
            if (s == "Play")
            {
                nextScreen = playScreen;
            }
            if (s == "Build")
            {
                nextScreen = buildScreen;
            }
            if (s == "Credits")
            {
                nextScreen = creditsScreen;
            }
            if (s == "Options")
            {
                nextScreen = optionsScreen;
            }
            if (s == "Help")
            {
                nextScreen = helpScreen;
                helpScreen.CurrentPage = 1;
            }
            if (s == "ExitTrial")
            {
                nextScreen = exitTrialScreen;
            }
            if (s == "Debug")
            {
                nextScreen = debugScreen;
            }
            screen_move_offset = FULL_SCREEN_W;
            screen_moving_to_pos = 1;

            SoundManager.playCue(Sound.ScreenSlide);
        }

        public void createPlayer(int padIndex)
        {
            player = new Player(padIndex, t2dUnknownGamerPic);
        }

        public void showMarketPlace()
        {
            if (!Guide.IsTrialMode )
            {
                return;
            }

            if (Guide.IsVisible)
            {
                return;
            }

            SignedInGamer gamer = player.findSignedInGamer();
            if (gamer == null)
            {
                dialogMessages.addMessageAtStart(
                    "You must be signed in to",
                    "Unlock the Full Game", 
                    DialogType.Continue,
                    Sound.NotAllowed);
                return;
            }
            if (!gamer.IsSignedInToLive)
            {
                dialogMessages.addMessageAtStart(
                    "You must be XBox LIVE-enabled",
                    "to Unlock the Full Game",
                    DialogType.Continue,
                    Sound.NotAllowed);
                return;
            }
            if (!gamer.Privileges.AllowPurchaseContent)
            {
                dialogMessages.addMessageAtStart(
                    "You are not allowed to purchase content",
                    null,
                    DialogType.Continue,
                    Sound.NotAllowed);
                return;
            }

            try
            {
                Guide.ShowMarketplace((PlayerIndex)player.PadIndex);
            }
            catch (Exception)
            {
                dialogMessages.addMessageAtStart(
                    "XBox360 Marketplace had an unexpected problem",
                    "Perhaps this profile cannot buy games?",
                    DialogType.Continue,
                    Sound.NotAllowed);
            }
        }

        public void drawBanner(GameTime gameTime, int offset)
        {
            drawBanner(gameTime, offset, t2dLogo);
        }

        public void drawBanner(GameTime gameTime, int offset, Texture2D logo)
        {
            if (Guide.IsTrialMode)
            {
                int x = DataColLeftX + offset;
                int y = SAFE_Y - 8;
                int w = 260;
                int h = 110;
                spriteBatch.Draw(
                    logo,
                    new Rectangle(x, y, w, h),
                    Color.White);

                int delta = (int)(gameTime.TotalGameTime.TotalMilliseconds/60) % 150;
                float alpha = 1.0f;
                if (delta < 50)
                {
                    alpha = delta / 50.0f;
                }

                spriteBatch.Draw(
                    t2dTrialVersion,
                    new Rectangle(x + w - 10, y - 20, 130, 130),
                    new Color(Color.White, alpha));

                DrawHelper.drawButtonString(
                    spriteBatch, spriteFont, t2dButtonY,
                    "Unlock Full Game", x, (SAFE_Y + 90), Color.White);
            }
            else
            {
                int x = DataColCentreX + offset;
                int y = SAFE_Y - 8;
                int w = 438;
                int h = 170;
                spriteBatch.Draw(
                    logo,
                    new Rectangle(x - w/2, y, w, h),
                    Color.White);
            }
        }

        public void drawPlayer(int offset)
        {
            int x = DataColLeftX + 365 + offset;
            int y = SAFE_Y + 478;
            spriteBatch.Draw(
                t2dWhite,
                new Rectangle(x - GAMER_PICTURE_SIZE/2 - 2, y - 2, GAMER_PICTURE_SIZE + 4,GAMER_PICTURE_SIZE + 4),
                Color.Red);
            spriteBatch.Draw(
                player.GamerPic,
                new Rectangle(x - GAMER_PICTURE_SIZE/2, y, GAMER_PICTURE_SIZE, GAMER_PICTURE_SIZE),
                Color.White);
            int w = 166;
            int h = 34;
            DrawHelper.drawStringCentreXYFit(
                spriteBatch, spriteFont, player.GamerTag,
                x, y + 84, w, h, Color.White);
        }

        public void drawPlayersTeddy(int offset)
        {
            Teddy t = player.MyTeddy;
            int x = DataColLeftX + offset;
            int y = SafeY + 293;
            int w = 273;
            t.draw(spriteBatch, spriteFont, x, y, w, false);
        }

        // --------------------------------------------------
        // PlayLevel

        public void setPlayLevel(PlayLevel pl)
        {
            playScreen.initPlay(pl);
        }

        // --------------------------------------------------
        // Audio and Saved Data

        public void setSoundLevelsPlayMusic()
        {
            setSoundLevels();
            SoundManager.playMusic(Sound.GameMusic);
        }

        private void setSoundLevels()
        {
            setSoundLevels(savedData.soundEffectsLevel, savedData.musicLevel);
        }

        private void setSoundLevels(int sfxLevel, int musicLevel)
        {
            SoundManager.setSoundFXVolume(sfxLevel);
            SoundManager.setMusicVolume(musicLevel);
        }

        public void loadSavedData()
        {
            if (storageDevice != null && storageDevice.IsConnected)
            {
                loadSavedDataCallback(null);
            }
            else
            {
                Guide.BeginShowStorageDeviceSelector(
                    new AsyncCallback(loadSavedDataCallback),
                    null);
            }
        }

        private void loadSavedDataCallback(IAsyncResult result)
        {
            if (result != null && result.IsCompleted)
            {
                storageDevice = Guide.EndShowStorageDeviceSelector(result);
            }

            if (storageDevice != null && storageDevice.IsConnected)
            {
                Thread thread = new Thread(new ThreadStart(loadSavedDataRun));
                thread.Start();
            }
            else
            {
                dialogMessages.addMessageAtStart(
                    "No Storage Device Selected",
                    "Game Data will NOT be Saved!",
                    DialogType.Continue,
                    Sound.NotAllowed);
                setSoundLevelsPlayMusic();
            }
        }

        private void loadSavedDataRun()
        {
            Thread.CurrentThread.SetProcessorAffinity(new[] { 4 });

            try
            {
                using (StorageContainer container =
                       storageDevice.OpenContainer(STORAGE_TITLE))
                {
                    // This path is for demo purposes only. Security code should be
                    // added in a shipping game.
                    string filePath = Path.Combine(container.Path, SAVED_DATA_FILE_NAME);

                    // Open the file.
                    if (File.Exists(filePath))
                    {
                        using (FileStream stream =  File.Open(filePath, FileMode.Open))
                        {
                            // Read the data from the file.
                            XmlSerializer xmlSerializer =
                                new XmlSerializer(typeof(SavedData));
                            savedData = (SavedData)xmlSerializer.Deserialize(stream);
                            player.setFromSavedData(savedData);
                        }
                    }

                    // We tried loading - and either succeeded or not (no data on disk).
                    // We can certainly save!
                    savedData.SaveDataToDisk = true;

                    setSoundLevelsPlayMusic();
                }
            }
            catch (Exception)
            {
                // Could not read file from disk.
                dialogMessages.addMessageAtStart(
                    "Load of Saved Game Data Failed",
                    "Exception while trying to read the file",
                    DialogType.Continue,
                    Sound.NotAllowed);
                setSoundLevelsPlayMusic();
            }
        }

        // Can we save Game Data?
        public bool isDataSaveable()
        {
            return savedData.SaveDataToDisk;
        }

        public void saveSavedData()
        {
            if (Guide.IsTrialMode)
            {
                dialogMessages.addMessageAtStart(
                    "Saving of Game Data not available in Trial Mode",
                    "Please Unlock the Full Game",
                    DialogType.Continue,
                    Sound.NotAllowed);
                return;
            }

            if (!isDataSaveable())
            {
                return;
            }

            // Transfer to savedData
            player.putToSavedData(savedData);

            if (storageDevice != null && storageDevice.IsConnected)
            {
                saveSavedDataCallback(null);
            }
            else
            {
                Guide.BeginShowStorageDeviceSelector(
                    new AsyncCallback(saveSavedDataCallback),
                    null);
            }
        }

        private void saveSavedDataCallback(IAsyncResult result)
        {
            if (result != null && result.IsCompleted)
            {
                storageDevice = Guide.EndShowStorageDeviceSelector(result);
            }

            if (storageDevice != null && storageDevice.IsConnected)
            {
                Thread thread = new Thread(new ThreadStart(saveSavedDataRun));
                thread.Start();
            }
            else
            {
                dialogMessages.addMessageAtStart(
                    "Save of Game Data Failed",
                    "No storage device available",
                    DialogType.Continue,
                    Sound.NotAllowed);
            }
        }

        private void saveSavedDataRun()
        {
            Thread.CurrentThread.SetProcessorAffinity(new[] { 4 });
            DialogMessage msg = dialogMessages.addMessageAtStart(
                "Saving Game Data: Do Not Switch Off", null, DialogType.NoInput);

            try
            {
                using (StorageContainer container =
                    storageDevice.OpenContainer(STORAGE_TITLE))
                {
                    // This path is for demo purposes only. Security code should be
                    // added in a shipping game.
                    string filePath = Path.Combine(container.Path,SAVED_DATA_FILE_NAME);
    
                    // Open the file.
                    using (FileStream stream = File.Create(filePath))
                    {
                        XmlSerializer xmlSerializer =
                            new XmlSerializer(typeof(SavedData));
                        xmlSerializer.Serialize(stream, savedData);
                    }
                }
            }
            catch(Exception)
            {
                // Could not save file to disk.
                dialogMessages.addMessageAtStart(
                    "Game Data Save Failed",
                    "Exception while trying to save the file",
                    DialogType.Continue,
                    Sound.NotAllowed);
            }
            dialogMessages.removeMessage(msg);
        }
    }

#if WINDOWS || XBOX
    static class FindTeddyProgram
    {
        static void Main(string[] args)
        {
            using (FindTeddyGame game = new FindTeddyGame())
            {
                game.Run();
            }
        }
    }
#endif
}
