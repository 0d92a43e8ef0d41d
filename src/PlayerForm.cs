/*
 * Builds the player editor window entirely in code, with no designer layout. InitializeComponent
 * creates the viewers and the 3D toolbar, then fills three tab pages: each page holds a flow panel
 * of group boxes. Each group box comes from NewGroup, which places its controls row by row in an
 * auto-sized table. Each control is made by a small factory (NewLabel, NewNumeric, NewTrack,
 * NewCombo and the others) that sets its range or items first and only then joins its handler, so
 * building the window fires no handler. The fields keep the controls for the handlers, and
 * m_CurrentPlayer holds the player being edited.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FifaLibrary09;
using FifaControls09;

namespace CreationMaster09
{
    public partial class PlayerForm : Form
    {
        /// <summary>
        /// Owns the two image lists, which are created with it; Dispose releases it, while the
        /// controls themselves are released through the form's Controls tree.
        /// </summary>
        private IContainer components;
        private FlowLayoutPanel flowPanel;
        /// <summary>
        /// Public, unlike most controls here; its range is 0..100, as set in InitializeComponent.
        /// </summary>
        public NumericUpDown numericShoesBrand;
        private Label labelShoes;
        private GroupBox groupBoxLook;
        private Label labelSleeves;
        private Label labelSocks;

        private DomainUpDown domainSocks;
        private DomainUpDown domainSleeves;

        private Label labelAccessories;

        /// <summary>
        /// The five swatches sit in the third column of the accessories group, each on the same row
        /// as its accessory combo, and each has its own click handler.
        /// </summary>
        private PictureBox pictureColorAcc2;
        private PictureBox pictureColorAcc3;
        private PictureBox pictureColorAcc4;
        private PictureBox pictureColorAcc5;
        private PictureBox pictureColorAcc1;

        /// <summary>
        /// These combos list c_Accessories, so a selected index equals the accessory id: index 0 is
        /// "None", and index 3 holds the number 3.
        /// </summary>
        private ComboBox domainAccessory5;
        private ComboBox domainAccessory4;
        private ComboBox domainAccessory3;
        private ComboBox domainAccessory2;
        private ComboBox domainAccessory1;

        private Viewer2D viewer2DShoes;
        private GroupBox groupPlayForTeam;
        private ListView listViewPlayingTeams;
        private ComboBox comboNotSignFor;
        private ComboBox comboSignFor;
        private Label labelWouldNotSignFor;
        private Label labelWouldSignFor;
        /// <summary>
        /// Built and placed in the Teams group but hidden right after, with no handler joined.
        /// </summary>
        private ComboBox comboClubTeam;
        private Button buttonCallNationalTeam;
        private Button buttonRemoveNationalTeam;
        private TabControl tabEditPlayer;
        private TabPage pageInfo;
        private TabPage pageSkills;
        private ImageList imageListTabIcons;
        private GroupBox groupPlayerIdentity;
        private Button buttonGetId;
        /// <summary>
        /// Limited to 0..100 by NewNumeric; a larger id cannot be typed or stepped to.
        /// </summary>
        private NumericUpDown numericPlayerId;
        private Viewer2D viewer2DPhoto;
        private Button buttonRandomizeIdentity;
        private Label labelPlayerId;
        private ComboBox comboCountry;
        private DateTimePicker dateBirthDate;
        private TextBox textSurname;
        private TextBox textJerseyName;
        private TextBox textFirstName;
        private Label labelCountry;
        private Label labelBirthdate;
        private Label labelFirstName;
        private NumericUpDown numericWeight;
        private NumericUpDown numericHeight;
        private DomainUpDown domainLegs;
        private DomainUpDown domainBody;
        private Label labelJerseyName;
        private Label labelHeight;
        private DomainUpDown domainWeakFootAbility;
        private Label labelWeakFoot;
        private DomainUpDown domainPreferredFoot;
        private Label labelLegs;
        private Label labelBody;
        private Label labelSurname;
        private Label labelPreferredFoot;
        private Label labelWeight;
        private ImageList imageListTeamLogos;
        private GroupBox groupBoxBody;

        private TabPage pageFace;
        private FlowLayoutPanel flowPanelFace;
        private GroupBox groupBox3D;
        private Viewer3D viewer3D;
        private ToolStrip tool3D;
        private ToolStripButton buttonImport3DModel;
        private ToolStripButton buttonExport3DModel;
        private ToolStripButton buttonRemove3DModel;
        private GroupBox groupBoxTextures;
        private Viewer2D viewer2DFaceTexture;

        private Viewer2D viewer2DHairColorTexture;

        private GroupBox groupGenericFace;
        private Label labelHeadType;
        private Button buttonRandomizeAppearance;
        public NumericUpDown numericHairType;
        private Label labelHairColor;
        private Label labelFacialHair;
        private Label labelHairType;
        private Label labelLowmedhairtypeid;
        private FlowLayoutPanel flowPanelSkills;
        
        private GroupBox groupGenerateAttributes;
        private Label labelRandomize;
        /// <summary>
        /// Ranges 1..99, like the "Mean" numerics of the skill groups and the trackbars.
        /// </summary>
        private NumericUpDown numericRandomize;
        private Button buttonRandomAboveAvg;
        private Button buttonRandomBelowAvg;
        private Button buttonRandomSuperstar;
        private Button buttonRandomVeryGood;
        private Button buttonRandomGood;
        private Button buttonRandomAverage;
        private Button buttonRandomPoor;
        
        private GroupBox groupGoalkeeperSkills;
        private Label labelDiving;
        private Label labelPositioning;
        private Label labelReflexes;
        private Label labelHandling;
        private TrackBar trackDiving;
        private TrackBar trackPositioning;
        private TrackBar trackReflexes;
        private TrackBar trackHandling;
        private NumericUpDown numericGoalkeeperSkills;
        
        private GroupBox groupDefensiveSkills;
        private NumericUpDown numericDefensiveSkills;
        private Label labelAggression;
        private Label labelMarking;
        private Label labelHeading;
        private TrackBar trackHeading;
        private Label labelTackling;
        private TrackBar trackTackling;
        private TrackBar trackMarking;
        private TrackBar trackAggression;
        
        private GroupBox groupAttackingSkills;
        private NumericUpDown numericAttackingSkills;
        private Label labelDribbling;
        private Label labelLongShot;
        private Label labelFreeKick;
        private Label labelShotPower;
        private Label labelFinishing;
        private TrackBar trackFinishing;
        private TrackBar trackShotPower;
        private TrackBar trackLongShot;
        private TrackBar trackFreeKick;
        private TrackBar trackDribbling;

        private GroupBox groupMidfielderSkills;
        private NumericUpDown numericMidfielderSkills;
        private Label labelBallControl;
        private Label labelCrossing;
        private Label labelLongPassing;
        private TrackBar trackLongPassing;
        private Label labelShortPassing;
        private TrackBar trackShortPassing;
        private TrackBar trackBallControl;
        private TrackBar trackCrossing;
        
       
        private GroupBox groupGenericAttributes;
        private NumericUpDown numericPhysicalSkills;
        private Label labelReactions;
        private Label labelStrength;
        private Label labelStamina;
        private TrackBar trackStamina;
        private Label labelSprintSpeed;
        private TrackBar trackSprintSpeed;
        private Label labelAcceleration;
        private TrackBar trackAcceleration;
        private TrackBar trackStrength;
        private TrackBar trackReactions;
        
        private GroupBox groupGoalkeeperAttributes;
        private CheckBox checkLatecrosser;
        private CheckBox checkHoldsup;
        private CheckBox checkEarlycrosser;
        private CheckBox checkDivesintotackles;
        private CheckBox checkDiver;
        private CheckBox checkComesforcrosses;
        private CheckBox checkPlaymaker;
        private CheckBox checkOnetimepasser;
        private CheckBox checkLongthrows;
        private CheckBox checkLongshottaker;
        private CheckBox checkTechnicaldribbler;
        private CheckBox checkStaysongoalline;
        private CheckBox checkSelfish;
        private CheckBox checkRushesoutofgoal;
        private CheckBox checkPushesupforcorners;
        private CheckBox checkPuncher;
        
        private GroupBox groupPositiveAttributes;
        private CheckBox checkHighTraining;
        private CheckBox checkHighClubIdentification;
        private CheckBox checkLeadership;
        private CheckBox checkFlexible;
        private CheckBox checkMediaDarling;
        private CheckBox checkFansFavourite;
        private CheckBox checkAmbition;
        private CheckBox checkAdaptability;
        
        private GroupBox groupNegativeAttributes;
        private CheckBox checkLowconcentration;
        private CheckBox checkInflexible;
        private CheckBox checkLowTraining;
        private CheckBox checkLowClubIdentification;
        private CheckBox checkScandalProne;
        private CheckBox checkInjuryProne;
        
        private GroupBox groupPlayerAttributes;
        private Label labelPotential;
        private Label labelPlayerComposure;
        private TrackBar trackPotential;
        private TrackBar trackPlayerComposure;

        private Viewer2D viewer2DPlayerGui;
        private CheckBox checkShow3D;
        private CheckBox checkShowTextures;
        /// <summary>
        /// Docked to the top and added to Controls after the tab control, so the fill-docked tabs
        /// take the rest of the client area.
        /// </summary>
        public PickUpControl pickUpControl;
        private Label labelPlayerPositioning;
        private TrackBar trackPlayerPositioning;
        private Label labelTactical;
        private TrackBar trackTactical;
        private ToolStripButton toolPhoto;
        /// <summary>
        /// The Numbers items are boxed ints, so this combo offers 0..5 and domainHairColor offers
        /// 0..7.
        /// </summary>
        private ComboBox domainFacialHair;
        private ComboBox domainHairColor;
        private Label labelShoesType;
        public NumericUpDown numericShoesColor;
        private Label labelShoesColor;
        private Label labelOverallrating;
        private TrackBar trackOverallrating;
        /// <summary>
        /// Offers 0..2, as comboSkintype does; comboSkinColor and comboFacialHairColor offer 0..7.
        /// </summary>
        private ComboBox comboSideburns;
        private Label labelSideburns;
        private ComboBox comboSkintype;
        private Label labelSkintype;
        private ComboBox comboSkinColor;
        private Label labelSkinColor;
        private ComboBox comboFacialHairColor;
        private Label labelFacialHairColor;
        /// <summary>
        /// Lists c_EyesColors, the same list as comboEyesColorSpecific on the 3D head group.
        /// </summary>
        private ComboBox comboEyescolor;
        private Label labelEyesColor;
        private Viewer2D viewer2DHairAlfaTexture;
        private GroupBox groupLowResolution;
        private RadioButton radioButtonAfrican;
        private RadioButton radioButtonCaucasic;
        private RadioButton radioButtonLatin;
        private RadioButton radioButtonAsiatic;
        /// <summary>
        /// Hidden after construction; each list comes from the matching GenericHead model array,
        /// and all four share one SelectedIndexChanged handler.
        /// </summary>
        private ComboBox comboAsiaticModels;
        private ComboBox comboLatinModels;
        private ComboBox comboCaucasicModels;
        private ComboBox comboAfricanModels;
        private Viewer2D viewer2DRealPicture;
        private Label label3DPreview;
        private Label labelRealPicture;
        private ComboBox comboEyesColorSpecific;
        private Label labelSpecificEyes;
        /// <summary>
        /// The eighteen far-hair radios share one table in groupLowResolution, so checking one
        /// unchecks the others, and all of them call radioFarHair_CheckedChanged; six columns put
        /// them in three rows of six.
        /// </summary>
        private RadioButton radioFarHair_1;
        private RadioButton radioFarHair_2;
        private RadioButton radioFarHair_3;
        private RadioButton radioFarHair_0;
        private RadioButton radioFarHair_4;
        private RadioButton radioFarHair_15;
        private RadioButton radioFarHair_17;
        private RadioButton radioFarHair_16;
        private RadioButton radioFarHair_10;
        private RadioButton radioFarHair_14;
        private RadioButton radioFarHair_13;
        private RadioButton radioFarHair_12;
        private RadioButton radioFarHair_11;
        private RadioButton radioFarHair_5;
        private RadioButton radioFarHair_9;
        private RadioButton radioFarHair_8;
        private RadioButton radioFarHair_7;
        private RadioButton radioFarHair_6;
        private GroupBox groupCareerDevelopment;
        private ComboBox domainPlayingStyle;
        private Label labelPlayingStyle;
        private DomainUpDown domainInternationalReputation;
        private Label labelInternationalReputation;
        private DomainUpDown domainDevelopmentStyle;
        private DomainUpDown domainDevelopmentType;
        private Label labelDevelopment;
        private NumericUpDown numericLearningSpeed;
        private Label labelLearningSpeed;
        private NumericUpDown numericRetirementAge;
        private Label labelRetirementAge;
        private NumericUpDown numericCelebration;
        private Label labelCelebration;
        private ComboBox comboPreferredPosition;
        private GroupBox groupHeadModel;
        private GroupBox groupHair;
        /// <summary>
        /// These hair radios sit in their own table inside groupHair, so they exclude each other
        /// but not the head model or far-hair radios; none has a handler.
        /// </summary>
        private RadioButton radioAfro;
        private RadioButton radioLong;
        private RadioButton radioMedium;
        private RadioButton radioModern;
        private RadioButton radioShort;
        private RadioButton radioVeryShort;
        private RadioButton radioHeadband;
        private RadioButton radioShaven;
        private ComboBox comboShaven;
        private ComboBox comboModern;
        private ComboBox comboShort;
        private ComboBox comboVeryShort;
        private ComboBox comboHeadband;
        private ComboBox comboAfro;
        private ComboBox comboLong;
        private ComboBox comboMedium;
        /// <summary>
        /// Public and null until a player is assigned.
        /// </summary>
        public Player m_CurrentPlayer = null;
        private bool m_IsLoaded;

        /// <summary>
        /// The accessory colours: stored colour code 1 is entry 0, one entry for each code 1..8.
        /// </summary>
        private static readonly Color[] c_AccPalette =
        {
            Color.White, Color.Black, Color.Red, Color.Blue, Color.Yellow, Color.Green, Color.Orange, Color.Gray
        };
        // The accessory ids 0..4 and the eye colour ids 1..5 as their combos list them.
        private static readonly object[] c_Accessories = { "None", 1, 2, 3, 4 };
        /// <summary>
        /// Both eye colour combos take their items from this one array; "Dark brown", at index 3,
        /// is id 4.
        /// </summary>
        private static readonly object[] c_EyesColors = { "Blue", "Brown", "Green", "Dark brown", "Grey" };

        /// <summary>
        /// Releases the component container on an explicit dispose; the base call then disposes the
        /// form and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is null only if InitializeComponent has not run.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Initialization

        /// <summary>
        /// Creates the controls and joins their handlers. There is no pixel layout: the pages hold
        /// flow panels, and each group box sizes itself to a table of rows of its controls.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            imageListTabIcons = new ImageList(components);
            imageListTeamLogos = new ImageList(components);
            imageListTeamLogos.ColorDepth = ColorDepth.Depth32Bit;
            imageListTeamLogos.ImageSize = new Size(32, 32);
            listViewPlayingTeams = new ListView();
            listViewPlayingTeams.View = View.List;
            listViewPlayingTeams.SmallImageList = imageListTeamLogos;
            listViewPlayingTeams.DoubleClick += new EventHandler(listViewPlayingTeams_DoubleClick);
            pickUpControl = new PickUpControl();
            pickUpControl.Dock = DockStyle.Top;
            viewer2DPhoto = new Viewer2D();
            viewer2DShoes = new Viewer2D();
            viewer2DPlayerGui = new Viewer2D();
            viewer2DRealPicture = new Viewer2D();
            viewer2DFaceTexture = new Viewer2D();
            viewer2DHairColorTexture = new Viewer2D();
            viewer2DHairAlfaTexture = new Viewer2D();
            viewer3D = new Viewer3D();
            buttonImport3DModel = new ToolStripButton("Import model", null, buttonImport3DModel_Click);
            buttonExport3DModel = new ToolStripButton("Export model", null, buttonExport3DModel_Click);
            buttonRemove3DModel = new ToolStripButton("Remove model", null, buttonRemove3DModel_Click);
            toolPhoto = new ToolStripButton("Make photo", null, toolPhoto_Click);
            // Mono draws no items that were given to the ToolStrip constructor.
            tool3D = new ToolStrip();
            tool3D.Items.AddRange(new ToolStripItem[] { buttonImport3DModel, buttonExport3DModel, buttonRemove3DModel, toolPhoto });
            tool3D.GripStyle = ToolStripGripStyle.Hidden;
            tool3D.Dock = DockStyle.None;

            #region Info page
            flowPanel = NewFlow(
                groupPlayerIdentity = NewGroup("Identity", 2,
                    labelPlayerId = NewLabel("Id"), numericPlayerId = NewNumeric(0, 100, numericPlayerId_ValueChanged),
                    buttonGetId = NewButton("Get Id", buttonGetId_Click), buttonRandomizeIdentity = NewButton("Randomize", buttonRandomizeIdentity_Click),
                    labelFirstName = NewLabel("First name"), textFirstName = NewText(textFirstName_TextChanged),
                    labelSurname = NewLabel("Surname"), textSurname = NewText(textSurname_TextChanged),
                    labelJerseyName = NewLabel("Jersey name"), textJerseyName = NewText(textJerseyName_TextChanged),
                    labelCountry = NewLabel("Country"), comboCountry = NewCombo(comboCountry_SelectedIndexChanged),
                    labelBirthdate = NewLabel("Birth date"), dateBirthDate = new DateTimePicker(),
                    NewLabel("Position"), comboPreferredPosition = NewCombo(comboPreferredPosition_SelectedItemChanged),
                    NewLabel("Photo"), viewer2DPhoto),
                groupBoxBody = NewGroup("Body", 2,
                    labelHeight = NewLabel("Height"), numericHeight = NewNumeric(150, 210, numericHeight_ValueChanged),
                    labelWeight = NewLabel("Weight"), numericWeight = NewNumeric(50, 110, numericWeight_ValueChanged),
                    labelBody = NewLabel("Body"), domainBody = NewDomain(domainBody_SelectedItemChanged, Numbers(0, 3)),
                    labelLegs = NewLabel("Legs"), domainLegs = NewDomain(domainLegs_SelectedItemChanged, Numbers(0, 3)),
                    labelPreferredFoot = NewLabel("Preferred foot"), domainPreferredFoot = NewDomain(domainPreferredFoot_SelectedItemChanged, "Right", "Left"),
                    labelWeakFoot = NewLabel("Weak foot"), domainWeakFootAbility = NewDomain(domainWeakFootAbility_SelectedItemChanged, Numbers(1, 5)),
                    labelSleeves = NewLabel("Sleeves"), domainSleeves = NewDomain(domainSleeves_SelectedItemChanged, Numbers(0, 3)),
                    labelSocks = NewLabel("Socks"), domainSocks = NewDomain(domainSocks_SelectedItemChanged, Numbers(0, 3))),
                groupBoxLook = NewGroup("Accessories and shoes", 3,
                    labelAccessories = NewLabel("Accessories"), domainAccessory1 = NewCombo(domainAccessory1_SelectedItemChanged, c_Accessories), pictureColorAcc1 = NewSwatch(pictureColorAcc1_Click),
                    null, domainAccessory2 = NewCombo(domainAccessory2_SelectedItemChanged, c_Accessories), pictureColorAcc2 = NewSwatch(pictureColorAcc2_Click),
                    null, domainAccessory3 = NewCombo(domainAccessory3_SelectedItemChanged, c_Accessories), pictureColorAcc3 = NewSwatch(pictureColorAcc3_Click),
                    null, domainAccessory4 = NewCombo(domainAccessory4_SelectedItemChanged, c_Accessories), pictureColorAcc4 = NewSwatch(pictureColorAcc4_Click),
                    null, domainAccessory5 = NewCombo(domainAccessory5_SelectedItemChanged, c_Accessories), pictureColorAcc5 = NewSwatch(pictureColorAcc5_Click),
                    labelShoesType = NewLabel("Shoes brand"), numericShoesBrand = NewNumeric(0, 100, numericShoes_ValueChanged), null,
                    labelShoesColor = NewLabel("Shoes colour"), numericShoesColor = NewNumeric(0, 15, numericShoesColor_ValueChanged), null,
                    labelShoes = NewLabel("Shoes"), viewer2DShoes),
                groupPlayForTeam = NewGroup("Teams", 2,
                    labelWouldSignFor = NewLabel("Would sign for"), comboSignFor = NewCombo(comboSignFor_SelectedIndexChanged),
                    labelWouldNotSignFor = NewLabel("Would not sign for"), comboNotSignFor = NewCombo(comboNotSignFor_SelectedIndexChanged),
                    NewLabel("Playing for"), listViewPlayingTeams,
                    comboClubTeam = NewCombo(null), buttonCallNationalTeam = NewButton("Call", null),
                    buttonRemoveNationalTeam = NewButton("Remove", null)));
            dateBirthDate.Format = DateTimePickerFormat.Short;
            dateBirthDate.ValueChanged += new EventHandler(dateBirthDate_ValueChanged);
            labelCountry.DoubleClick += new EventHandler(labelCountry_DoubleClick);
            labelShoes.DoubleClick += new EventHandler(labelShoes_DoubleClick);
            // No command is joined to the club and national team controls.
            comboClubTeam.Visible = buttonCallNationalTeam.Visible = buttonRemoveNationalTeam.Visible = false;
            #endregion

            #region Skills page
            flowPanelSkills = NewFlow(
                groupGenerateAttributes = NewGroup("Overall", 2,
                    labelRandomize = NewLabel("Role average"), numericRandomize = NewNumeric(1, 99, numericRandomize_ValueChanged),
                    labelOverallrating = NewLabel("Overall "), trackOverallrating = NewTrack(trackOverallrating_ValueChanged),
                    buttonRandomPoor = NewButton("Poor", buttonRandomPoor_Click), buttonRandomBelowAvg = NewButton("Below average", buttonRandomBelowAvg_Click),
                    buttonRandomAverage = NewButton("Average", buttonRandomAverage_Click), buttonRandomAboveAvg = NewButton("Above average", buttonRandomAboveAvg_Click),
                    buttonRandomGood = NewButton("Good", buttonRandomGood_Click), buttonRandomVeryGood = NewButton("Very good", buttonRandomVeryGood_Click),
                    buttonRandomSuperstar = NewButton("Superstar", buttonRandomSuperstar_Click)),
                groupGoalkeeperSkills = NewGroup("Goalkeeper", 2,
                    NewLabel("Mean"), numericGoalkeeperSkills = NewNumeric(1, 99, numericGoalkeeperSkills_ValueChanged),
                    labelDiving = NewLabel("Diving "), trackDiving = NewTrack(trackDiving_ValueChanged),
                    labelHandling = NewLabel("Handling "), trackHandling = NewTrack(trackHandling_ValueChanged),
                    labelPositioning = NewLabel("Positioning "), trackPositioning = NewTrack(trackPositioning_ValueChanged),
                    labelReflexes = NewLabel("Reflexes "), trackReflexes = NewTrack(trackReflexes_ValueChanged)),
                groupDefensiveSkills = NewGroup("Defender", 2,
                    NewLabel("Mean"), numericDefensiveSkills = NewNumeric(1, 99, numericDefensiveSkills_ValueChanged),
                    labelHeading = NewLabel("Heading "), trackHeading = NewTrack(trackHeading_ValueChanged),
                    labelAggression = NewLabel("Aggression "), trackAggression = NewTrack(trackAggression_ValueChanged),
                    labelTackling = NewLabel("Tackling "), trackTackling = NewTrack(trackTackling_ValueChanged),
                    labelMarking = NewLabel("Marking "), trackMarking = NewTrack(trackMarking_ValueChanged)),
                groupMidfielderSkills = NewGroup("Midfielder", 2,
                    NewLabel("Mean"), numericMidfielderSkills = NewNumeric(1, 99, numericMidfielderSkills_ValueChanged),
                    labelShortPassing = NewLabel("Short-passing "), trackShortPassing = NewTrack(trackShortPassing_ValueChanged),
                    labelLongPassing = NewLabel("Long-passing "), trackLongPassing = NewTrack(trackLongPassing_ValueChanged),
                    labelCrossing = NewLabel("Crossing "), trackCrossing = NewTrack(trackCrossing_ValueChanged),
                    labelBallControl = NewLabel("Ball-control "), trackBallControl = NewTrack(trackBallControl_ValueChanged)),
                groupAttackingSkills = NewGroup("Striker", 2,
                    NewLabel("Mean"), numericAttackingSkills = NewNumeric(1, 99, numericAttackingSkills_ValueChanged),
                    labelFinishing = NewLabel("Finishing "), trackFinishing = NewTrack(trackFinishing_ValueChanged),
                    labelShotPower = NewLabel("Shot-power "), trackShotPower = NewTrack(trackShotPower_ValueChanged),
                    labelLongShot = NewLabel("Long-shot "), trackLongShot = NewTrack(trackLongShot_ValueChanged),
                    labelFreeKick = NewLabel("Free-kick "), trackFreeKick = NewTrack(trackFreeKick_ValueChanged),
                    labelDribbling = NewLabel("Dribbling "), trackDribbling = NewTrack(trackDribbling_ValueChanged)),
                groupGenericAttributes = NewGroup("Physical", 2,
                    NewLabel("Mean"), numericPhysicalSkills = NewNumeric(1, 99, numericPhysicalSkills_ValueChanged),
                    labelAcceleration = NewLabel("Acceleration "), trackAcceleration = NewTrack(trackAcceleration_ValueChanged),
                    labelSprintSpeed = NewLabel("Sprint-speed "), trackSprintSpeed = NewTrack(trackSprintSpeed_ValueChanged),
                    labelStamina = NewLabel("Stamina "), trackStamina = NewTrack(trackStamina_ValueChanged),
                    labelStrength = NewLabel("Strength "), trackStrength = NewTrack(trackStrength_ValueChanged),
                    labelReactions = NewLabel("Reactions "), trackReactions = NewTrack(trackReactions_ValueChanged),
                    labelTactical = NewLabel("Tactical "), trackTactical = NewTrack(trackTactical_ValueChanged),
                    labelPlayerPositioning = NewLabel("Positioning "), trackPlayerPositioning = NewTrack(trackPlayerPositioning_ValueChanged)),
                groupPlayerAttributes = NewGroup("Player", 2,
                    labelPotential = NewLabel("Potential "), trackPotential = NewTrack(trackPotential_ValueChanged),
                    labelPlayerComposure = NewLabel("Composure "), trackPlayerComposure = NewTrack(trackPlayerComposure_ValueChanged)),
                groupPositiveAttributes = NewGroup("Positive", 1,
                    checkFlexible = NewCheck("Flexible", checkFlexible_CheckedChanged),
                    checkHighClubIdentification = NewCheck("High club identification", checkHighClubIdentification_CheckedChanged),
                    checkHighTraining = NewCheck("High training work rate", checkHighTraining_CheckedChanged),
                    checkLeadership = NewCheck("Leadership", checkLeadership_CheckedChanged),
                    checkMediaDarling = NewCheck("Media darling", checkMediaDarling_CheckedChanged),
                    checkAdaptability = NewCheck("Adaptability", checkAdaptability_CheckedChanged),
                    checkFansFavourite = NewCheck("Fans' favourite", checkFansFavourite_CheckedChanged),
                    checkAmbition = NewCheck("Ambition", checkAmbition_CheckedChanged)),
                groupNegativeAttributes = NewGroup("Negative", 1,
                    checkInflexible = NewCheck("Inflexible", checkInflexible_CheckedChanged),
                    checkLowClubIdentification = NewCheck("Low club identification", checkLowClubIdentification_CheckedChanged),
                    checkLowTraining = NewCheck("Low training work rate", checkLowTraining_CheckedChanged),
                    checkLowconcentration = NewCheck("Low concentration", checkLowconcentration_CheckedChanged),
                    checkScandalProne = NewCheck("Scandal prone", checkScandalProne_CheckedChanged),
                    checkInjuryProne = NewCheck("Injury prone", checkInjuryProne_CheckedChanged)),
                groupGoalkeeperAttributes = NewGroup("Play", 2,
                    checkRushesoutofgoal = NewCheck("Rushes out of goal", checkRushesoutofgoal_CheckedChanged),
                    checkStaysongoalline = NewCheck("Stays on goal line", checkStaysongoalline_CheckedChanged),
                    checkPuncher = NewCheck("Puncher", checkPuncher_CheckedChanged),
                    checkPushesupforcorners = NewCheck("Pushes up for corners", checkPushesupforcorners_CheckedChanged),
                    checkComesforcrosses = NewCheck("Comes for crosses", checkComesforcrosses_CheckedChanged),
                    checkLongthrows = NewCheck("Long throws", checkLongthrows_CheckedChanged),
                    checkSelfish = NewCheck("Selfish", checkSelfish_CheckedChanged),
                    checkLongshottaker = NewCheck("Long shot taker", checkLongshottaker_CheckedChanged),
                    checkDiver = NewCheck("Diver", checkDiver_CheckedChanged),
                    checkHoldsup = NewCheck("Holds up", checkHoldsup_CheckedChanged),
                    checkEarlycrosser = NewCheck("Early crosser", checkEarlycrosser_CheckedChanged),
                    checkLatecrosser = NewCheck("Late crosser", checkLatecrosser_CheckedChanged),
                    checkPlaymaker = NewCheck("Playmaker", checkPlaymaker_CheckedChanged),
                    checkOnetimepasser = NewCheck("One time passer", checkOnetimepasser_CheckedChanged),
                    checkTechnicaldribbler = NewCheck("Technical dribbler", checkTechnicaldribbler_CheckedChanged),
                    checkDivesintotackles = NewCheck("Dives into tackles", checkDivesintotackles_CheckedChanged)),
                groupCareerDevelopment = NewGroup("Career", 2,
                    labelRetirementAge = NewLabel("Retirement age"), numericRetirementAge = NewNumeric(30, 45, numericRetirementAge_ValueChanged),
                    labelLearningSpeed = NewLabel("Learning speed"), numericLearningSpeed = NewNumeric(0, 99, numericLearningSpeed_ValueChanged),
                    labelInternationalReputation = NewLabel("Reputation"), domainInternationalReputation = NewDomain(domainInternationalReputation_SelectedItemChanged, Numbers(1, 5)),
                    labelDevelopment = NewLabel("Development type"), domainDevelopmentType = NewDomain(domainDevelopmentType_SelectedItemChanged, Numbers(1, 3)),
                    NewLabel("Development style"), domainDevelopmentStyle = NewDomain(domainDevelopmentStyle_SelectedItemChanged, Numbers(1, 3)),
                    labelPlayingStyle = NewLabel("Playing style"), domainPlayingStyle = NewCombo(domainPlayingStyle_SelectedItemChanged),
                    labelCelebration = NewLabel("Celebration"), numericCelebration = NewNumeric(0, 15, numericCelebration_ValueChanged)));
            #endregion

            #region Face page
            flowPanelFace = NewFlow(
                groupBox3D = NewGroup("3D head", 2,
                    checkShow3D = NewCheck("Show 3D", null), checkShowTextures = NewCheck("Show textures", null),
                    label3DPreview = NewLabel("3D preview"), tool3D,
                    null, viewer3D,
                    NewLabel("Portrait"), viewer2DPlayerGui,
                    labelRealPicture = NewLabel("Real picture"), viewer2DRealPicture,
                    labelSpecificEyes = NewLabel("Eyes colour"), comboEyesColorSpecific = NewCombo(comboEyesColorSpecific_SelectedIndexChanged, c_EyesColors)),
                groupGenericFace = NewGroup("Generic head", 2,
                    labelHeadType = NewLabel("Head model"), groupHeadModel = NewGroup("", 2,
                        radioButtonCaucasic = NewRadio("Caucasic", radioButtonCaucasic_CheckedChanged), comboCaucasicModels = NewCombo(comboHeadModels_SelectedIndexChanged, GenericHead.c_CaucasicModels.Cast<object>().ToArray()),
                        radioButtonLatin = NewRadio("Latin", radioButtonLatin_CheckedChanged), comboLatinModels = NewCombo(comboHeadModels_SelectedIndexChanged, GenericHead.c_LatinModels.Cast<object>().ToArray()),
                        radioButtonAfrican = NewRadio("African", radioButtonAfrican_CheckedChanged), comboAfricanModels = NewCombo(comboHeadModels_SelectedIndexChanged, GenericHead.c_AfricanModels.Cast<object>().ToArray()),
                        radioButtonAsiatic = NewRadio("Asiatic", radioButtonAsiatic_CheckedChanged), comboAsiaticModels = NewCombo(comboHeadModels_SelectedIndexChanged, GenericHead.c_AsiaticModels.Cast<object>().ToArray())),
                    labelHairType = NewLabel("Hair type"), numericHairType = NewNumeric(0, 97, numericHairType_ValueChanged),
                    NewLabel("Hair models"), groupHair = NewGroup("", 2,
                        radioShaven = NewRadio("Shaven", null), comboShaven = NewCombo(null, HairModels(GenericHead.EHairModelSet.Shaven)),
                        radioVeryShort = NewRadio("Very short", null), comboVeryShort = NewCombo(null, HairModels(GenericHead.EHairModelSet.VeryShort)),
                        radioShort = NewRadio("Short", null), comboShort = NewCombo(null, HairModels(GenericHead.EHairModelSet.Short)),
                        radioModern = NewRadio("Modern", null), comboModern = NewCombo(null, HairModels(GenericHead.EHairModelSet.Modern)),
                        radioMedium = NewRadio("Medium", null), comboMedium = NewCombo(null, HairModels(GenericHead.EHairModelSet.Medium)),
                        radioLong = NewRadio("Long", null), comboLong = NewCombo(null, HairModels(GenericHead.EHairModelSet.Long)),
                        radioAfro = NewRadio("Afro", null), comboAfro = NewCombo(null, HairModels(GenericHead.EHairModelSet.Afro)),
                        radioHeadband = NewRadio("Headband", null), comboHeadband = NewCombo(null, HairModels(GenericHead.EHairModelSet.Headband))),
                    labelLowmedhairtypeid = NewLabel("Far hair"), groupLowResolution = NewGroup("", 6,
                        radioFarHair_0 = NewRadio("0", radioFarHair_CheckedChanged), radioFarHair_1 = NewRadio("1", radioFarHair_CheckedChanged),
                        radioFarHair_2 = NewRadio("2", radioFarHair_CheckedChanged), radioFarHair_3 = NewRadio("3", radioFarHair_CheckedChanged),
                        radioFarHair_4 = NewRadio("4", radioFarHair_CheckedChanged), radioFarHair_5 = NewRadio("5", radioFarHair_CheckedChanged),
                        radioFarHair_6 = NewRadio("6", radioFarHair_CheckedChanged), radioFarHair_7 = NewRadio("7", radioFarHair_CheckedChanged),
                        radioFarHair_8 = NewRadio("8", radioFarHair_CheckedChanged), radioFarHair_9 = NewRadio("9", radioFarHair_CheckedChanged),
                        radioFarHair_10 = NewRadio("10", radioFarHair_CheckedChanged), radioFarHair_11 = NewRadio("11", radioFarHair_CheckedChanged),
                        radioFarHair_12 = NewRadio("12", radioFarHair_CheckedChanged), radioFarHair_13 = NewRadio("13", radioFarHair_CheckedChanged),
                        radioFarHair_14 = NewRadio("14", radioFarHair_CheckedChanged), radioFarHair_15 = NewRadio("15", radioFarHair_CheckedChanged),
                        radioFarHair_16 = NewRadio("16", radioFarHair_CheckedChanged), radioFarHair_17 = NewRadio("17", radioFarHair_CheckedChanged)),
                    null, buttonRandomizeAppearance = NewButton("Randomize", buttonRandomizeAppearance_Click)),
                groupBoxTextures = NewGroup("Textures", 4,
                    NewLabel("Face"), viewer2DFaceTexture, NewLabel("Hair colour"), viewer2DHairColorTexture,
                    NewLabel("Hair alfa"), viewer2DHairAlfaTexture, null, null,
                    labelFacialHair = NewLabel("Facial hair"), domainFacialHair = NewCombo(domainFacialHair_SelectedItemChanged, Numbers(0, 6)),
                    labelHairColor = NewLabel("Hair colour"), domainHairColor = NewCombo(domainHairColor_SelectedItemChanged, Numbers(0, 8)),
                    labelSideburns = NewLabel("Sideburns"), comboSideburns = NewCombo(comboSideburns_SelectedIndexChanged, Numbers(0, 3)),
                    labelSkintype = NewLabel("Skin type"), comboSkintype = NewCombo(comboSkintype_SelectedIndexChanged, Numbers(0, 3)),
                    labelSkinColor = NewLabel("Skin colour"), comboSkinColor = NewCombo(comboSkinColor_SelectedIndexChanged, Numbers(0, 8)),
                    labelFacialHairColor = NewLabel("Facial hair colour"), comboFacialHairColor = NewCombo(comboFacialHairColor_SelectedIndexChanged, Numbers(0, 8)),
                    labelEyesColor = NewLabel("Eyes colour"), comboEyescolor = NewCombo(comboEyescolor_SelectedIndexChanged, c_EyesColors)));
            // A head model combo shows while its set is checked.
            comboCaucasicModels.Visible = comboLatinModels.Visible = comboAfricanModels.Visible = comboAsiaticModels.Visible = false;
            // The views are on from the start, before the handlers are joined.
            checkShow3D.Checked = checkShowTextures.Checked = true;
            checkShow3D.CheckedChanged += new EventHandler(checkShow3D_CheckedChanged);
            checkShowTextures.CheckedChanged += new EventHandler(checkShowTexures_CheckedChanged);
            #endregion

            pageInfo = NewPage("Info", flowPanel);
            pageSkills = NewPage("Skills", flowPanelSkills);
            pageFace = NewPage("Face", flowPanelFace);
            tabEditPlayer = new TabControl();
            tabEditPlayer.Dock = DockStyle.Fill;
            tabEditPlayer.ImageList = imageListTabIcons;
            tabEditPlayer.TabPages.AddRange(new TabPage[] { pageInfo, pageSkills, pageFace });
            tabEditPlayer.SelectedIndexChanged += new EventHandler(tabEditPlayer_SelectedIndexChanged);
            // The fill control is added first, so that it takes the room the pick-up list leaves.
            Controls.Add(tabEditPlayer);
            Controls.Add(pickUpControl);
            Text = "Players";
            ClientSize = new Size(1180, 780);
            Load += new EventHandler(PlayerForm_Load);
        }

        // A label sized to its text and centred in its table row.
        private static Label NewLabel(string text)
        {
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            return label;
        }

        /// <summary>
        /// A fixed 150-pixel box, unlike the auto-sized labels and buttons.
        /// </summary>
        private static TextBox NewText(EventHandler textChanged)
        {
            TextBox text = new TextBox();
            text.Width = 150;
            text.TextChanged += textChanged;
            return text;
        }

        /// <summary>
        /// Called with a null handler for the hidden Call and Remove buttons; adding null to an
        /// event leaves it unchanged.
        /// </summary>
        private static Button NewButton(string text, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.AutoSize = true;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// The Show 3D and Show textures boxes get null here and have their handlers joined later,
        /// after they are checked.
        /// </summary>
        private static CheckBox NewCheck(string text, EventHandler checkedChanged)
        {
            CheckBox check = new CheckBox();
            check.Text = text;
            check.AutoSize = true;
            check.CheckedChanged += checkedChanged;
            return check;
        }

        private static RadioButton NewRadio(string text, EventHandler checkedChanged)
        {
            RadioButton radio = new RadioButton();
            radio.Text = text;
            radio.AutoSize = true;
            radio.CheckedChanged += checkedChanged;
            return radio;
        }

        // The range is set before the handler is joined, so that setting it calls no handler.
        private static NumericUpDown NewNumeric(int minimum, int maximum, EventHandler valueChanged)
        {
            // A new NumericUpDown has Value 0; raising Minimum above it lifts Value to the
            // minimum. For NewNumeric(150, 210) the value becomes 150 while no handler is joined,
            // so numericHeight_ValueChanged is not called.
            NumericUpDown numeric = new NumericUpDown();
            numeric.Minimum = minimum;
            numeric.Maximum = maximum;
            numeric.ValueChanged += valueChanged;
            return numeric;
        }

        // A rating bar 1..99.
        private static TrackBar NewTrack(EventHandler valueChanged)
        {
            // Replaces the default 0..10 range with the 1..99 rating range.
            TrackBar track = new TrackBar();
            track.Minimum = 1;
            track.Maximum = 99;
            // Mono leaves Value 0 below the new Minimum and moves it up when the handle is made,
            // which would call the handler and store 1 in the player.
            track.Value = 1;
            // With the range 1..99, the ticks fall every ten steps.
            track.TickFrequency = 10;
            track.ValueChanged += valueChanged;
            return track;
        }

        /// <summary>
        /// DropDownList allows only listed items, with no typed text. The items are added before
        /// the handler, so filling the list fires nothing. A combo made without items (country,
        /// position, sign-for) starts empty with SelectedIndex -1.
        /// </summary>
        private static ComboBox NewCombo(EventHandler selectedIndexChanged, params object[] items)
        {
            ComboBox combo = new ComboBox();
            // Without this style the combo would accept free text that matches no item.
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.Items.AddRange(items);
            combo.SelectedIndexChanged += selectedIndexChanged;
            return combo;
        }

        /// <summary>
        /// ReadOnly keeps the user to stepping through the items; SelectedItem stays null until a
        /// value is chosen.
        /// </summary>
        private static DomainUpDown NewDomain(EventHandler selectedItemChanged, params object[] items)
        {
            DomainUpDown domain = new DomainUpDown();
            domain.ReadOnly = true;
            domain.Items.AddRange(items);
            domain.SelectedItemChanged += selectedItemChanged;
            return domain;
        }

        // A colour swatch that opens the colour selector when clicked.
        private static PictureBox NewSwatch(EventHandler click)
        {
            // A bordered 40 by 20 box; its colour is left to its click handler.
            PictureBox picture = new PictureBox();
            picture.Size = new Size(40, 20);
            picture.BorderStyle = BorderStyle.FixedSingle;
            picture.Click += click;
            return picture;
        }

        // A group box that sizes itself to a table of the controls, filled row by row.
        private static GroupBox NewGroup(string text, int columns, params Control[] controls)
        {
            // For two columns, control 5 lands in column 1 of row 2. In the three-column
            // accessories group, the null at index 3 leaves row 1, column 0 empty, so the second
            // accessory combo lines up under the first. An odd count leaves the last row part
            // filled: in the Teams group, control 8 opens row 4 alone.
            GroupBox group = new GroupBox();
            group.Text = text;
            group.AutoSize = true;
            // GrowAndShrink lets the box shrink as well as grow, so a hidden control's row can
            // give back its room.
            group.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            TableLayoutPanel table = new TableLayoutPanel();
            table.ColumnCount = columns;
            table.AutoSize = true;
            table.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // Docking the table would size it to the box and the box to it; it starts where the
            // box's caption ends instead.
            table.Location = group.DisplayRectangle.Location;
            // The position in the array fixes the cell, so inserting a control shifts every later
            // one by one cell.
            for (int i = 0; i < controls.Length; i++)
            {
                // Each control has its own cell, so hiding one moves no other; null leaves the
                // cell empty.
                if (controls[i] != null)
                {
                    // i % columns gives the column and i / columns the row; with 6 columns,
                    // control 13 goes to column 1, row 2.
                    table.Controls.Add(controls[i], i % columns, i / columns);
                }
            }
            group.Controls.Add(table);
            return group;
        }

        /// <summary>
        /// The flow fills its page and lays the groups left to right, wrapping to new rows;
        /// AutoScroll adds scroll bars when they still do not fit.
        /// </summary>
        private static FlowLayoutPanel NewFlow(params Control[] controls)
        {
            FlowLayoutPanel flow = new FlowLayoutPanel();
            flow.Dock = DockStyle.Fill;
            flow.AutoScroll = true;
            flow.Controls.AddRange(controls);
            return flow;
        }

        /// <summary>
        /// Each page holds exactly one content control, the flow panel passed in.
        /// </summary>
        private static TabPage NewPage(string text, Control content)
        {
            TabPage page = new TabPage(text);
            page.Controls.Add(content);
            return page;
        }

        // The numbers first .. first + count - 1 as list items.
        private static object[] Numbers(int first, int count)
        {
            // Cast<object> boxes each int, so the lists hold numbers, not strings. Numbers(0, 3)
            // yields 0, 1, 2; Numbers(1, 5) yields 1 to 5; a count of 0 yields an empty list.
            return Enumerable.Range(first, count).Cast<object>().ToArray();
        }

        // The hair type codes of a hair style set, in the order of their index in the set.
        private static object[] HairModels(GenericHead.EHairModelSet set)
        {
            // Item i is GetHairModelId(set, i), so a combo's SelectedIndex is the position within
            // the set while the item shown is the hair type code. A set whose count is 0 gives an
            // empty combo.
            return Enumerable.Range(0, GenericHead.GetHairModelCount(set)).Select(i => (object)GenericHead.GetHairModelId(set, i)).ToArray();
        }

        #endregion
    }
}
