/*
 * Defines ActionId, the set of action identifiers that IMenuItemActionTarget's indexer takes when
 * it reports the ActionCode of an action. No member has an explicit value, so the compiler numbers
 * them from 0 in declaration order, one step per member. Every value therefore depends on its
 * position: inserting, removing or reordering a member changes the number of each member after it.
 * That matters wherever an ActionId is stored, compared or converted as an integer. Blank lines
 * and section comments group the members, but the groups have no value ranges of their own.
 */
using System.Collections.Generic;

namespace GSys
{
  /// <summary>
  /// Structure of menuActionID enumerations.
  /// </summary>
  public enum ActionId
  {
    /// <summary>
    /// Holds 0, so default(ActionId), and any ActionId field not yet assigned, reads as this
    /// member.
    /// </summary>
    AcIdInvalidAction,
    /// <summary>
    /// Value 1; AcIdNoAction follows with 2.
    /// </summary>
    AcIdUndefined,
    AcIdNoAction,

    // new sys file actions.
    AcIdNew,
    /// <summary>
    /// AcIdNew above is 3, so this is 4, AcIdNewObj is 5, AcIdRunFile is 6 and AcIdPurgeFiles is 7;
    /// the load group then starts at 8.
    /// </summary>
    AcIdNewFile,
    AcIdNewObj,
    AcIdRunFile,
    AcIdPurgeFiles,


    // Load stuff.
    AcIdLoad,
    /// <summary>
    /// Groups open with a general member (AcIdLoad here, at 8) followed by its specific variants,
    /// so AcIdLoadFile is 9 and AcIdReLoadObj is 12.
    /// </summary>
    AcIdLoadFile,
    AcIdLoadFromDBs,
    AcIdLoadObj,
    AcIdReLoadObj,

    // save stuff.
    AcIdSave,
    AcIdSaveToFile,
    AcIdSaveToFileAs,
    AcIdSaveToDBs,
    AcIdSaveToDBsAs,
    AcIdSaveLDB,
    AcIdRestoreLDB,
    AcIdSaveGDB,
    AcIdRestoreGDB,
    AcIdSaveObj,
    AcIdSaveObjAs,

    // and print.
    AcIdPrint,
    AcIdPrintSetup,

    // and close
    AcIdClose,
    AcIdCloseFile,

    // and now edit
    AcIdCut,
    AcIdCutObj,
    AcIdCutCell,
    AcIdCutChars,
    AcIdCutToDB,
    AcIdCutToClip,

    /// <summary>
    /// Cut, copy and paste each list six members: the plain action, then Obj, Cell and Chars in the
    /// same order, then a DB entry and a clipboard entry. So AcIdCopy minus AcIdCut is 6, and
    /// AcIdPaste minus AcIdCopy is 6, as long as each block keeps six members.
    /// </summary>
    AcIdCopy, 
    AcIdCopyObj,
    AcIdCopyCell,
    AcIdCopyChars,
    AcIdCopyFromDB,
    AcIdCopyToClip,

    AcIdPaste,
    AcIdPasteObj,
    AcIdPasteCell,
    AcIdPasteChars,
    AcIdPasteFromDB,
    AcIdPasteFromClip,

    AcIdClear, 
    AcIdCreateObj, 
    AcIdDelete,
    AcIdDeleteObj,
    AcIdDeleteCell,
    AcIdDeleteChars,
    AcIdDeleteActiveObj,

    AcIdUndo,
    AcIdRedo,
    AcIdRestore,

    AcIdStop,
    AcIdCancel,
    AcIdAbort,

    AcIdEscape,
    AcIdQuit,
    AcIdExit,
    AcIdSelect,
    AcIdSelectSame,
    AcIdSelectAll,
    AcIdSelectMarked,
    AcIdDeselectAll,
    AcIdStartEditLabel,

    AcIdFindNext,
    AcIdReplace,
    AcIdReplaceAll,
    AcIdInsert,

    AcIdSelQuit,
    AcIdSelSave,
    AcIdSelSaveAs,

    AcIdFront,
    AcIdTop, 
    AcIdLeft,
    AcIdRight,
    AcIdBack,
    AcIdBottom,

    AcId3DView,
    AcIdRefresh,
    AcIdFitAll,


    AcIdCSY,
    AcIdDfnCSY,
    AcIdDsplCSY,

    AcIdMeasSeq,
    AcIdIntersec,

    AcIdGenPntsSurf,
    AcIdGenPntsWire,
    AcIdGenPntsCir,
    AcIdGenPntsCyl,
    AcIdGenPntsPla,
    AcIdGenPntsSph,
    AcIdGenPntsCon,
    AcIdGenPntsTor,

    AcIdShpProp,
    AcIdBndBoxProp,
    AcIdCreClp,
    AcIdEvaProp,

    AcIdFaceOri,
    AcIdChangeSE,
    AcIdChangeOri,

    AcIdToggleMeasOrder,
    AcIdToggleShowClp,
    AcIdToggleShowTool,

    AcIdUseAsMeasPage,

    AcIdExportBmp,
    AcIdExportPlo,

    AcIdCreateView,
    AcIdAddDocToView,
    AcIdRemoveDocFromView,

    // Group actions.
    AcIdMakeGrp,
    AcIdMergeGrp,
    AcIdSplitGrp,

    AcIdRemoveGrp,
    AcIdDestroyGrp,

    AcIdRemEmptyGrps,
    AcIdClearGrps,
    AcIdIntoGrp,
    AcIdOutOfGrp,

    AcIdSelGrp,
    AcIdSelWires,
    AcIdSelCmp,

    AcIdGrouping,
    AcIdNavGroup,
    AcIdExportGrps,
    AcIdImportGrps,

    // Layout actions.
    AcIdLgdSnapToGrid,
    AcIdLgdAutoLayout,
    AcIdHorIncr,
    AcIdHorDecr,
    AcIdVertIncr,
    AcIdVertDecr,

    AcIdInsDbsV,
    AcIdUpdDbsV,
    AcIdActualV,
    AcIdLayout,

    AcIdUpdateData,
    AcIdUpdateArgumentSet,
    AcIdSelectConfig,

    AcIdEditProps,
    AcIdSaveConfigAs,

    AcIdAddRemColumns,
    AcIdAddRemDBsViews,

    // Exec stuff.
    AcIdRun,
    AcIdContinue,
    AcIdRunToEnd,
    AcIdRunToNext,
    AcIdStepInto,
    AcIdStepOver,
    AcIdKyCExec,
    AcIdInternal,
    AcIdInsAndExec,
    AcIdExecute,
    AcIdProcInst,
    AcIdMenuCommand,
    
    AcIdBreakOnce,
    AcIdBreakAll,

    AcIdProjToAct,
    AcIdProjToNom,
    AcIdProjToActShp,
    AcIdProjToNomShp,
    AcIdProjUnsolToAct,
    AcIdDevFromAct,
    AcIdDevFromNom,
    AcIdPntAndDir,
    AcIdProjOff,

    AcIdInput, 

    AcIdSayYes,
    AcIdSayNo,
    AcIdSayCancel,
    AcIdSayAbort,

    AcIdShow,
    AcIdHide,


    // special console items.
    AcIdShowConsole,
    AcIdShowErrorLog,
    AcIdShowInfoLog,
    AcIdShowCommandTree,
    AcIdShowExecuteTree,
    AcIdShowScanDialog,
    AcIdShowCenterDialog,
    AcIdShowPageViewer,
    AcIdShowReportViewer,
    AcIdShowPageDesigner,
    AcIdShowPLogService,
    AcIdShowPApplicBar,
    AcIdShowIppServer,
    AcIdShowPositionForm,

    // List Editing actions
    AcIdAdd,
    AcIdRemove,
    AcIdEdit,

    AcIdCuUp,
    AcIdCuDown,


    AcIdPinCursor,

    AcIdTransferFocus,

    AcIdApply,

    AcIdInsertClP,

    AcIdPickPoint,

    /// <summary>
    /// AcIdPickPoint sits directly before AcIdPickPoint1 to AcIdPickPoint9, so AcIdPickPoint plus n
    /// gives AcIdPickPointn for n from 1 to 9; for example (ActionId)((int)AcIdPickPoint + 3) is
    /// AcIdPickPoint3.
    /// </summary>
    AcIdPickPoint1,
    AcIdPickPoint2,
    AcIdPickPoint3,
    AcIdPickPoint4,
    AcIdPickPoint5,
    AcIdPickPoint6,
    AcIdPickPoint7,
    AcIdPickPoint8,
    AcIdPickPoint9,

    AcIdInXY,
    AcIdInYZ,
    AcIdInZX,
    AcIdInPla,

    AcIdExtra,

    /// <summary>
    /// Same layout as the pick points: AcIdExtra plus n gives AcIdExtran for n from 1 to 9.
    /// </summary>
    AcIdExtra1,
    AcIdExtra2,
    AcIdExtra3,
    AcIdExtra4,
    AcIdExtra5,
    AcIdExtra6,
    AcIdExtra7,
    AcIdExtra8,
    AcIdExtra9,

    /// <summary>
    /// No base member precedes AcIdButton1, which follows AcIdExtra9 directly, so AcIdButton1 plus
    /// (n - 1) gives AcIdButtonn.
    /// </summary>
    AcIdButton1,
    AcIdButton2,
    AcIdButton3,
    AcIdButton4,
    AcIdButton5,
    AcIdButton6,
    AcIdButton7,
    AcIdButton8,
    AcIdButton9,

    AcIdSaveOneAndExit,
    AcIdSaveAllAndExit,
    AcIdSaveOne,
    AcIdSaveAll,

    AcIdBind,
    AcIdClearBind,
    AcIdDisableBind,

    AcIdPtMeas,
    AcIdScan,
    AcIdCenter,

    /// <summary>
    /// AcIdNew1 to AcIdNew9 are contiguous as well, but AcIdNew itself sits far above, so adding n
    /// to AcIdNew does not reach these.
    /// </summary>
    AcIdNew1,
    AcIdNew2,
    AcIdNew3,
    AcIdNew4,
    AcIdNew5,
    AcIdNew6,
    AcIdNew7,
    AcIdNew8,
    AcIdNew9,

    AcIdEnableDisable,

    AcIdPassWord,

    AcIdExecMin,

    AcIdReportBug,
    AcIdExecQuit,

    AcIdUsePartCsy,
    AcIdUsePalletCsy,
    AcIdUseRotaryTableCsy,
    AcIdUseRotTableFixCsy,
    AcIdUseMachine,
    AcIdUseRefProbeCsy,

    AcIdUsemm,
    AcIdUsein,

    AcIdHelp,

    AcIdReverseDir,

    AcIdCrossRefList,

    AcIdSelectTool,

    AcIdAlignTool,

    AcIdEvaActToNom,

    AcIdEvaSetFormTol,

    /// <summary>
    /// Digit shortcuts are contiguous in key order: AcIdShKAlt0 plus 7 is AcIdShKAlt7.
    /// </summary>
    AcIdShKAlt0,
    AcIdShKAlt1,
    AcIdShKAlt2,
    AcIdShKAlt3,
    AcIdShKAlt4,
    AcIdShKAlt5,
    AcIdShKAlt6,
    AcIdShKAlt7,
    AcIdShKAlt8,
    AcIdShKAlt9,

    AcIdShKAltBksp,

    AcIdShKAltDownArrow,
    /// <summary>
    /// Function-key members follow text order, F1, F10, F11, F12, F2 and so on up to F9, so
    /// AcIdShKAltF1 plus 1 is AcIdShKAltF10, not F2. Map keys by name or with an explicit table,
    /// not by adding the key number; the same holds for every F-key block below.
    /// </summary>
    AcIdShKAltF1,
    AcIdShKAltF10,
    AcIdShKAltF11,
    AcIdShKAltF12,
    AcIdShKAltF2,
    AcIdShKAltF3,
    AcIdShKAltF4,
    AcIdShKAltF5,
    AcIdShKAltF6,
    AcIdShKAltF7,
    AcIdShKAltF8,
    AcIdShKAltF9,

    AcIdShKAltLeftArrow,
    AcIdShKAltRightArrow,
    AcIdShKAltUpArrow,

    AcIdShKCtrl0,
    AcIdShKCtrl1,
    AcIdShKCtrl2,
    AcIdShKCtrl3,
    AcIdShKCtrl4,
    AcIdShKCtrl5,
    AcIdShKCtrl6,
    AcIdShKCtrl7,
    AcIdShKCtrl8,
    AcIdShKCtrl9,

    /// <summary>
    /// Letter shortcuts are not contiguous. AcIdShKCtrlDel, the Ctrl F-key block, AcIdShKCtrlIns
    /// and the whole Ctrl+Shift block sit between letters, so AcIdShKCtrlA plus 4 is
    /// AcIdShKCtrlDel, not E.
    /// </summary>
    AcIdShKCtrlA,
    AcIdShKCtrlB,
    AcIdShKCtrlC,

    AcIdShKCtrlD,

    AcIdShKCtrlDel,

    AcIdShKCtrlE,
    AcIdShKCtrlF,

    AcIdShKCtrlF1,
    AcIdShKCtrlF10,
    AcIdShKCtrlF11,
    AcIdShKCtrlF12,
    AcIdShKCtrlF2,
    AcIdShKCtrlF3,
    AcIdShKCtrlF4,
    AcIdShKCtrlF5,
    AcIdShKCtrlF6,
    AcIdShKCtrlF7,
    AcIdShKCtrlF8,
    AcIdShKCtrlF9,

    AcIdShKCtrlG,
    AcIdShKCtrlH,
    AcIdShKCtrlI,
    AcIdShKCtrlIns,
    AcIdShKCtrlJ,
    AcIdShKCtrlK,
    AcIdShKCtrlL,
    AcIdShKCtrlM,
    AcIdShKCtrlN,
    AcIdShKCtrlO,
    AcIdShKCtrlP,
    AcIdShKCtrlQ,
    AcIdShKCtrlR,
    AcIdShKCtrlS,

    AcIdShKCtrlShift0,
    AcIdShKCtrlShift1,
    AcIdShKCtrlShift2,
    AcIdShKCtrlShift3,
    AcIdShKCtrlShift4,
    AcIdShKCtrlShift5,
    AcIdShKCtrlShift6,
    AcIdShKCtrlShift7,
    AcIdShKCtrlShift8,
    AcIdShKCtrlShift9,

    /// <summary>
    /// Within Ctrl+Shift, A to F are contiguous, then the F-key block comes, then G to Z are
    /// contiguous.
    /// </summary>
    AcIdShKCtrlShiftA,
    AcIdShKCtrlShiftB,
    AcIdShKCtrlShiftC,
    AcIdShKCtrlShiftD,
    AcIdShKCtrlShiftE,
    AcIdShKCtrlShiftF,

    AcIdShKCtrlShiftF1,
    AcIdShKCtrlShiftF10,
    AcIdShKCtrlShiftF11,
    AcIdShKCtrlShiftF12,
    AcIdShKCtrlShiftF2,
    AcIdShKCtrlShiftF3,
    AcIdShKCtrlShiftF4,
    AcIdShKCtrlShiftF5,
    AcIdShKCtrlShiftF6,
    AcIdShKCtrlShiftF7,
    AcIdShKCtrlShiftF8,
    AcIdShKCtrlShiftF9,

    AcIdShKCtrlShiftG,
    AcIdShKCtrlShiftH,
    AcIdShKCtrlShiftI,
    AcIdShKCtrlShiftJ,
    AcIdShKCtrlShiftK,
    AcIdShKCtrlShiftL,
    AcIdShKCtrlShiftM,
    AcIdShKCtrlShiftN,
    AcIdShKCtrlShiftO,
    AcIdShKCtrlShiftP,
    AcIdShKCtrlShiftQ,
    AcIdShKCtrlShiftR,
    AcIdShKCtrlShiftS,
    AcIdShKCtrlShiftT,
    AcIdShKCtrlShiftU,
    AcIdShKCtrlShiftV,
    AcIdShKCtrlShiftW,
    AcIdShKCtrlShiftX,
    AcIdShKCtrlShiftY,
    AcIdShKCtrlShiftZ,

    AcIdShKCtrlT,
    AcIdShKCtrlU,
    AcIdShKCtrlV,
    AcIdShKCtrlW,
    AcIdShKCtrlX,
    AcIdShKCtrlY,
    AcIdShKAcIdShKCtrlZ,

    AcIdShDel,

    AcIdShF1,
    AcIdShF10,
    AcIdShF11,
    AcIdShF12,
    AcIdShF2,
    AcIdShF3,
    AcIdShF4,
    AcIdShF5,
    AcIdShF6,
    AcIdShF7,
    AcIdShF8,
    AcIdShF9,

    AcIdShIns,

    AcIdShKShiftDel,

    AcIdShKShiftF1,
    AcIdShKShiftF10,
    AcIdShKShiftF11,
    AcIdShKShiftF12,
    AcIdShKShiftF2,
    AcIdShKShiftF3,
    AcIdShKShiftF4,
    AcIdShKShiftF5,
    AcIdShKShiftF6,
    AcIdShKShiftF7,
    AcIdShKShiftF8,
    AcIdShKShiftF9,

    AcIdShKShiftIns,

    /// <summary>
    /// Declared last, it has the largest value, one above AcIdShKShiftIns; this holds only while
    /// new members are added before it.
    /// </summary>
    AcIdBad
  }; // end-enum-ActionId

}; // end-namespace-GSys
