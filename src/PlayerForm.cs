using System.ComponentModel;
using System.Windows.Forms;
using FifaLibrary09;
using FifaControls09;

namespace CreationMaster09
{
    public partial class PlayerForm : Form
    {
        /// <summary>
        /// Holds the form's non-control components, such as the image lists. It stays null when
        /// none was added.
        /// </summary>
        private IContainer components;
        private FlowLayoutPanel flowPanel;
        /// <summary>
        /// Public, so code outside the form can read and set its value directly.
        /// NumericUpDown.Value throws ArgumentOutOfRangeException for values outside
        /// Minimum..Maximum, so callers must keep values in range.
        /// </summary>
        public NumericUpDown numericShoesBrand;
        private Label labelShoes;
        private GroupBox groupBoxLook;
        private Label labelSleeves;
        private Label labelSocks;

        private DomainUpDown domainSocks;
        private DomainUpDown domainSleeves;

        private Label labelAccesories;

        private PictureBox pictureColorAcc2;
        private PictureBox pictureColorAcc3;
        private PictureBox pictureColorAcc4;
        private PictureBox pictureColorAcc5;
        private PictureBox pictureColorAcc1;

        private ComboBox domainAccessory5;
        private ComboBox domainAccessory4;
        private ComboBox domainAccessory3;
        private ComboBox domainAccessory2;
        private ComboBox domainAccessory1;

        private Viewer2D viewer2DShoes;
        private GroupBox groupPlayFirTeam;
        private ListView listViewPlayingTeams;
        private ComboBox comboNotSignFor;
        private ComboBox comboSignFor;
        private Label labelWouldNotSignFor;
        private Label labelWouldSignGor;
        private ComboBox comboClubTeam;
        private Button buttonCallNationalTeam;
        private Button buttonRemoveNationalTeam;
        private TabControl tabEditPlayer;
        private TabPage pageInfo;
        private TabPage pageSkills;
        private ImageList imageListTabIcons;
        private GroupBox groupPlayerIdentity;
        private Button buttonGetId;
        private NumericUpDown numericPlayerId;
        private Viewer2D viewer2DPhoto;
        private Button buttonRandomizeIdentity;
        private Label labelPlayerId;
        private ComboBox comboCountry;
        /// <summary>
        /// DateTimePicker.Value throws ArgumentOutOfRangeException outside MinDate..MaxDate, so a
        /// birth date must lie in that range before it is assigned.
        /// </summary>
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
        private Label labelSurame;
        private Label labelPreferredFoot;
        private Label labelWeight;
        /// <summary>
        /// An ImageList is a component, not a control, so it is disposed through the components
        /// container.
        /// </summary>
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
        /// <summary>
        /// Public like numericShoesBrand, and the same range rule applies to any value set from
        /// outside.
        /// </summary>
        public NumericUpDown numericHairType;
        private Label labelHairColor;
        private Label labelFacialHair;
        private Label labelHairType;
        private Label labelLowmedhairtypeid;
        private FlowLayoutPanel flowPanelSkills;
        
        private GroupBox groupGenerateAttributes;
        private Label labelRandomize;
        private NumericUpDown numericRandomize;
        private Button buttonRandomAboveAvg;
        private Button buttonRandomBelowAvg;
        private Button buttonRandomSuperstar;
        private Button buttonRandomVeryGood;
        private Button buttonRandomGood;
        private Button buttonRandomAverage;
        private Button buttonRandomPoor;
        
        private GroupBox groupGoalkeperSkills;
        private Label labelDiving;
        private Label labelPositioning;
        private Label labelReflexes;
        private Label labelHandling;
        /// <summary>
        /// TrackBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum. Any skill
        /// value loaded into these bars must lie within the configured range.
        /// </summary>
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
        private CheckBox checkShowTexures;
        /// <summary>
        /// Public, so it can be reached from outside the form.
        /// </summary>
        public PickUpControl pickUpControl;
        private Label labelPlayerPositioning;
        private TrackBar trackPlayerPositioning;
        private Label labelTactical;
        private TrackBar trackTactical;
        private ToolStripButton toolPhoto;
        private ComboBox domainFacialHair;
        private ComboBox domainHairColor;
        private Label labelShoesType;
        /// <summary>
        /// Public as well, with the same Minimum..Maximum rule.
        /// </summary>
        public NumericUpDown numericShoesColor;
        private Label labelShoesColor;
        private Label labelOverallrating;
        private TrackBar trackOverallrating;
        private ComboBox comboSideburns;
        private Label labelSideburns;
        private ComboBox comboSkintype;
        private Label labelSkintype;
        private ComboBox comboSkinColor;
        private Label label1;
        private ComboBox comboFacialHairColor;
        private Label labelFacialHairColor;
        private ComboBox comboEyescolor;
        private Label label2;
        private Viewer2D viewer2DHairAlfaTexture;
        private GroupBox groupLowResolution;
        /// <summary>
        /// Same parent-container rule: only buttons sharing a parent uncheck one another.
        /// </summary>
        private RadioButton radioButtonAfrican;
        private RadioButton radioButtonCaucasic;
        private RadioButton radioButtonLatin;
        private RadioButton radioButtonAsiatic;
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
        /// Radio buttons exclude each other only within the same parent container, so the container
        /// these sit in decides which of them form one choice. The declaration order does not
        /// follow the numeric suffixes and has no effect on layout or tab order.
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
        /// Same parent-container rule for these hair style buttons.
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
        /// Public field that starts null, so the form has no player until one is assigned and code
        /// reading it must handle null. Assigning a field runs no code, so the assignment alone
        /// changes nothing shown in the controls.
        /// </summary>
        public Player m_CurrentPlayer = null;
        private bool m_IsLoaded;

        /// <summary>
        /// Called with disposing true from Dispose() and false from the finalizer. Managed
        /// components are released only in the first case, since during finalization they may
        /// already have been collected.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container exists only when the form holds components that need one, so it can be
            // null here. Without the check, disposing such a form would throw a
            // NullReferenceException.
            if (disposing && (this.components != null))
            {
                // Components such as an ImageList are not child controls, so they are disposed
                // through this container rather than through the Controls collection.
                this.components.Dispose();
            }
            // Runs in both cases, so the form's own resources are released even when no managed
            // cleanup takes place.
            base.Dispose(disposing);
        }
    }
}
