/// <summary>
/// Declares enumerations. GFOpnMod has nine members. MenuActionId lists action identifiers with
/// implicit values counting up from zero in declaration order. IdLan numbers languages in two
/// groups, each starting from its own explicit value.
/// </summary>
internal enum GFOpnMod
  {
  Udf,
  RdO,
  Unk,
  New,
  Alw,
  Old,
  RdW,
  WrF,
  WrO
  }

namespace GSys
  {
  /// <summary>
  /// Every value here is implicit, so AcIdInvalidAction is 0, AcIdUndefAction is 1 and AcIdNoAction
  /// is 2. Each later member is one more than the member before it. Inserting or reordering a
  /// member shifts the number of every member after it, which matters wherever these values are
  /// stored or compared as integers.
  /// </summary>
  public enum MenuActionId //must start by 0
    {
    AcIdInvalidAction,
    AcIdUndefAction,
    AcIdNoAction,
    AcIdNew,
    AcIdNewFile,
    AcIdNewObj,
    AcIdRunFile,
    AcIdLoad,
    AcIdLoadFile,
    AcIdLoadFromDBs,
    AcIdLoadObj,
    AcIdReLoadObj,
    AcIdSave,
    AcIdSaveToFile,
    AcIdSaveToFileAs,
    AcIdSaveToDBs,
    AcIdSaveToDBsAs,
    AcIdSaveObj,
    AcIdSaveObjAs,
    AcIdPrint,
    AcIdClose,
    AcIdCloseFile,
    AcIdCut,
    AcIdCutObj,
    AcIdCutCell,
    AcIdCutChars,
    AcIdCutToDB,
    AcIdCutToClip,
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
    AcIdDelete,
    AcIdDeleteObj,
    AcIdDeleteCell,
    AcIdDeleteChars,
    AcIdStop,
    AcIdCancel,
    AcIdAbort,
    AcIdEscape,
    AcIdQuit,
    AcIdExit,
    AcIdSelect,         //Individual
    AcIdSelectSame,     //Gleichartige
    AcIdSelectAll,
    AcIdDeselectAll,
    AcIdStartEditLabel,
    AcIdFindNext,
    AcIdReplace,
    AcIdReplaceAll,
    AcIdInsert,
    AcIdSelQuit,
    AcIdSelSave,
    AcIdSelSaveAs,
    AcIdInsCadV,
    AcIdCadAutoScale,
    AcIdFront,
    AcIdTop,
    AcIdLeft,       //right hnd side
    AcIdRight,      //left " "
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
    AcIdGenPntsCyl,
    AcIdShpProp,
    AcIdWireFrame,
    AcIdFullPart,
    AcIdHiddenLines,
    AcIdEraseSlc,
    AcIdBndBoxProp,
    AcIdCylForm,
    AcIdEvaProp,
    AcIdToggleMeasOrder,
    AcIdToggleShowClp,
    AcIdUseAsMeasPage,
    AcIdExport,
    AcIdExportBmp,
    AcIdExportGif,
    AcIdExportPlo,      //03-18-02
    AcIdCreateView,
    AcIdAddDocToView,
    AcIdRemoveDocFromView,

    //SPCNet:
    AcIdMakeGrp,
    AcIdMergeGrp, //often called joingrp
    AcIdSplitGrp, //w movenodesout
    AcIdRemoveGrp,
    AcIdDestroyGrp,
    AcIdIntoGrp,  //MovintoGrp
    AcIdOutOfGrp,  //both: MoveOutOfGrp
    AcIdSelGrp,
    AcIdSelFaces,
    AcIdSelCmp,
    AcIdExportGrps,
    AcIdImportGrps,
    AcIdSelInGrp,
    AcIdInsDbsV,
    AcIdUpdDbsV,
    AcIdActualV,
    AcIdLayout, //pseudo
    AcIdUpdateData,
    AcIdSelectConfig,
    AcIdAddRemColumns,
    AcIdEditProps, //to a cytrl only
    AcIdSaveConfigAs,
    AcIdRun,
    AcIdRunToEnd,
    AcIdRunToNext,
    AcIdStepInto,
    AcIdStepOver,
    AcIdExecute,
    AcIdMenuCommand,
    AcIdBreakOnce,
    AcIdBreakAll,
    AcIdProjToAct,
    AcIdProjToNom,
    AcIdDevFromAct,
    AcIdDevFromNom,
    AcIdPntAndDir,
    AcIdProjOff,

    AcIdInput,
    AcIdSayYes,
    AcIdSayNo,
    AcIdSayCancel,
    AcIdSayAbort,//answers
    /// <summary>
    /// AcIdExtra and AcIdExtra1 to AcIdExtra9 are ten members at the end of the enum, so AcIdExtra9
    /// carries the highest value.
    /// </summary>
    AcIdExtra,
    AcIdExtra1,
    AcIdExtra2,
    AcIdExtra3,
    AcIdExtra4,
    AcIdExtra5,
    AcIdExtra6,
    AcIdExtra7,
    AcIdExtra8,
    AcIdExtra9
    }


  public enum IdLan
    {
    /// <summary>
    /// The explicit 1 starts the first group, and the following members count up from it, so IdEng
    /// is 2 and IdHun is 8.
    /// </summary>
    IdGer = 1,
    IdEng,
    IdFra,
    IdIta,
    IdSwe,
    IdPor,
    IdSpa,
    IdHun,
    /// <summary>
    /// The explicit 0 restarts the numbering, so English, German and French take 0, 1 and 2. NUMLAN
    /// then comes to 3, which is the number of these three languages.
    /// </summary>
    English = 0,
    German = 1,
    French = 2,
    NUMLAN = 3,
    }
  }
