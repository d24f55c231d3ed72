namespace Xviewer.Helper
{
    /// <summary>
    /// Messages de type MVVMLight pour IN/OUT OVP
    /// </summary>
    public enum MVVMLightMessagesEnum
    {
        /// <summary>
        /// Message envoyé depuis le groupe OUT_CLOCKS pour demander au groupe SEND d'identifier (envoyer en récup ?) les valeurs courante IN/OUT.
        /// </summary>
        /// <remarks>
        /// Message de type 'MediaDescription_Msg'
        /// Ce message provient des préférences "A") du GroupController
        /// </remarks>
        MediaDescription_Msg = 0, //Ne peut pas avoir le même nom que Swicher_Msg...

        #region ===== IN/OUT settable with the left button mouse =====

        #region ===== Ecran =====

        /// <summary>
        /// Message envoyé depuis le groupe ? OUT_CLOCKS ? pour demander à annuler les valeurs courante IN/OUT
        /// </summary>
        /// <remarks>
        /// Message de type 'MediaDescription_Msg'
        /// Ce message provient du menu contextuel du player
        /// </remarks>
        CancelShortInOutMarkers_Msg = 1,
        #endregion

        #region ===== Interne =====

        /// <summary>
        /// Message envoyé depuis le groupe VPLAY pour qu'il indique l'ouverture d'un nouveau fichier.
        /// </summary>
        /// <remarks>Message de type 'MediaDescription_Msg'</remarks>
        NewOpenMedia_Msg = 2,

        /// <summary>
        /// Message envoyé depuis le groupe VPLAY (CurrentMedia/Clip/Clip.IN) à l'ensemble des clips (IN)
        /// pour qu'ils envoient en mémoire OVP leur marqueur courant.
        /// </summary>
        SendShortIn_Msg = 3,
        
        /// <summary>
        /// Message envoyé depuis le groupe VPLAY (CurrentMedia/Clip/Clip.OUT) à l'ensemble des clips (OUT)
        /// pour qu'ils envoient en mémoire OVP leur marqueur courant.
        /// </summary>
        SendShortOut_Msg = 4,

        /// <summary>
        /// Message envoyé depuis le groupe VPLAY (CurrentMedia/Clip) à l'ensemble des clips
        /// pour qu'ils s'affichent ou non (suivant la dernière fois !).
        /// </summary>
        ShortInOutSettersVisible_Msg = 5,

        /// <summary>
        /// Message envoyé depuis le groupe VPLAY (CurrentMedia) à l'ensemble des clips (IN/OUT)
        /// quand on ferme la media courante et on remet à zéro les IN/OUT.
        /// </summary>
        /// <remarks>
        /// Message de type 'MediaDescription_Msg' avec Url=null et FileSize=0.
        /// </remarks>
        ResetGUI_Msg = 6,
        #endregion

        #endregion

        /// <summary>
        /// Sits outside the IN/OUT regions and takes the next free value, 7. Values 0 to 7 have no
        /// gaps, so a new message should use 8 rather than reuse a number.
        /// </summary>
        EndOfGrowing_Msg = 7,

        // Names Xviewer's view models use. A sender and its receiver name one message differently:
        // both names take the value of the message above that they stand for.
        UpdateInOut = 0,
        STARTMEDIA = 0,
        CancelShortInOutRange = 1,
        SendXmlNameToMetadataView = 2,
        NEWMEDIAOPEN = 2,
        NewMediaOpened = 2,
        MarkInChangedByUser = 3,
        NEWSHORTIN = 3,
        MarkOutChangedByUser = 4,
        NEWSHORTOUT = 4,
        ShortInOutSettersChanged = 5,
        CloseMedia = 6,
        RESET = 6,
        ShortInOutRangeChanged = 7,
        ENDOFGROWINGDETECTED = 7,
        ENABLED_DISABLED_CONTROLS = 8,
        LOADWAVE = 9,
    }
}
