/*
 * Holds DocuWorks signature details, signature module status, options for creating converted
 * output, rectangles, OCR results and OCR options as groups of Property wrapper objects. Callers
 * reach these groups through getter-only properties and change them through each wrapper's Value.
 * Each concrete class declares a parameterless constructor that seeds every wrapper. Most classes
 * also have a copy constructor that builds new wrappers from the source's values, so the copy and
 * the original do not share wrapper objects. Message properties turn a stored status value into
 * text on every read, using helper methods of the enclosing DocuWorksAPI class.
 * XDW_SIGNATURE_MODULE_STATUS reads one raw ErrorStatus integer as either a stamp error or a PKI
 * error, depending on SignatureType.
 */
using System.Collections.Generic;
using System;

namespace BelvoRo {
  public static partial class DocuWorksAPI {

    /// <summary>署名達情報取得用構造体.v5</summary>
    public partial class XDW_SIGNATURE_INFO_V5 {
      /// <summary>コンストラクタ</summary>
      public XDW_SIGNATURE_INFO_V5() {
        // Page is built with 0 and the position and size fields with 2, and the copy constructor
        // passes the same number as its second argument for each field, so both constructors must
        // change together.
        SignatureType = new PropertySignatureType();
        Page = new PropertyInt(0);
        HorPos = new PropertyInt(2);
        VerPos = new PropertyInt(2);
        Width = new PropertyInt(2);
        Height = new PropertyInt(2);
        // SignedTime starts from an empty string, not from a parsed date.
        SignedTime = new PropertyDateTime("");
      }

      /// <summary>コンストラクタ(Copy)</summary>
      public XDW_SIGNATURE_INFO_V5(XDW_SIGNATURE_INFO_V5 src) {
        // Each wrapper is newly built from the value read out of src, not reused, so a later write
        // to one instance's Value does not reach the other instance.
        SignatureType = new PropertySignatureType(src.SignatureType.Value);
        Page = new PropertyInt(src.Page.Value, 0);
        HorPos = new PropertyInt(src.HorPos.Value, 2);
        VerPos = new PropertyInt(src.VerPos.Value, 2);
        Width = new PropertyInt(src.Width.Value, 2);
        Height = new PropertyInt(src.Height.Value, 2);
        SignedTime = new PropertyDateTime(src.SignedTime.Value);
      }
    }

    /// <summary>署名達印情報取得用構造体.v5</summary>
    public class XDW_SIGNATURE_STAMP_INFO_V5 {
      /// <summary>印章名</summary>
      public PropertyString StampName { get; }

      /// <summary>印章所有者名</summary>
      public PropertyString OwnerName { get; }

      /// <summary>有効期限(GMT)</summary>
      public PropertyDateTime ValidDate { get; }

      /// <summary>特記事項(ユーザ指定情報)</summary>
      public PropertyString Remarks { get; }

      /// <summary>文書検証結果(改竄の有無)</summary>
      public PropertySignatureStampDocument DocVerificationStatus { get; }

      /// <summary>印章検証結果</summary>
      public PropertySignatureStampStamp StampVerificationStatus { get; }

      /// <summary>コンストラクタ</summary>
      public XDW_SIGNATURE_STAMP_INFO_V5() {
        // StampName and OwnerName take fixed numbers and Remarks takes the enclosing class's
        // _XDW_SIZEOF_STAMPREMARKS constant. The copy constructor repeats each argument, so an
        // edit here needs the same edit there.
        StampName = new PropertyString(256);
        OwnerName = new PropertyString(64);
        ValidDate = new PropertyDateTime("");
        Remarks = new PropertyString(_XDW_SIZEOF_STAMPREMARKS);
        DocVerificationStatus = new PropertySignatureStampDocument();
        StampVerificationStatus = new PropertySignatureStampStamp();
      }

      /// <summary>コンストラクタ(Copy)</summary>
      public XDW_SIGNATURE_STAMP_INFO_V5(XDW_SIGNATURE_STAMP_INFO_V5 src) {
        // Like the default constructor, but each wrapper starts from src's current value.
        StampName = new PropertyString(src.StampName.Value, 256);
        OwnerName = new PropertyString(src.OwnerName.Value, 64);
        ValidDate = new PropertyDateTime(src.ValidDate.Value);
        Remarks = new PropertyString(src.Remarks.Value, _XDW_SIZEOF_STAMPREMARKS);
        DocVerificationStatus = new PropertySignatureStampDocument(src.DocVerificationStatus.Value);
        StampVerificationStatus = new PropertySignatureStampStamp(src.StampVerificationStatus.Value);
      }

      /// <summary>文書検証結果メッセージ</summary>
      public string DocVerificationStatusMessage {
        get {
          // The message is computed on every read from the current DocVerificationStatus value, so
          // it follows later changes to that wrapper and no text is cached.
          return signatureStampDocumentMessage(DocVerificationStatus.Value);
        }
      }

      /// <summary>印章検証結果メッセージ</summary>
      public string StampVerificationStatusMessage {
        get {
          // Like DocVerificationStatusMessage, the message is looked up on each read, here from
          // StampVerificationStatus.
          return signatureStampStampMessage(StampVerificationStatus.Value);
        }
      }
    }

    /// <summary>署名PKI情報取得用構造体.v5</summary>
    public class XDW_SIGNATURE_PKI_INFO_V5 {
      /// <summary>使用モジュール</summary>
      public PropertyString Module { get; }

      /// <summary>証明書(識別名:DN、拡張属性を含む)</summary>
      public PropertyString SubjectDN { get; }

      /// <summary>証明書(所有者、人物名)</summary>
      public PropertyString Subject { get; }

      /// <summary>証明書(識別名:DN、拡張属性を含む)</summary>
      public PropertyString IssuerDN { get; }

      /// <summary>証明書(発行者、CA名)</summary>
      public PropertyString Issuer { get; }

      /// <summary>証明書有効期限(開始、UTC)</summary>
      public PropertyString NotBefore { get; }

      /// <summary>証明書有効期限(終了、UTC)</summary>
      public PropertyString NotAfter { get; }

      /// <summary>証明書シリアル番号</summary>
      public PropertyString Serial { get; }

      /// <summary>証明書</summary>
      public Byte[] SignerCert {
        // SignerCert is the only settable member of this class. A caller can replace the array
        // outright, even with null, and the copy constructor carries a null over as null.
        get; set;
      }

      /// <summary>特記事項(ユーザ指定情報)</summary>
      public PropertyString Remarks { get; }

      /// <summary>署名日時(UTC)</summary>
      public PropertyDateTime SigningTime { get; }

      /// <summary>文書検証結果(改竄の有無)</summary>
      public PropertySignaturePkiDocument DocVerificationStatus { get; }

      /// <summary>証明書検証種別</summary>
      public PropertySignaturePkiType CertVerificationType { get; }

      /// <summary>証明書検証結果</summary>
      public PropertySignaturePkiCert CertVerificationStatus { get; }

      /// <summary>コンストラクタ</summary>
      public XDW_SIGNATURE_PKI_INFO_V5() {
        // Module is built with _XDW_SIZEOF_PKIMODULENAME and the other strings with fixed numbers
        // that the copy constructor repeats pair by pair. NotBefore and NotAfter are kept as
        // strings, while SigningTime uses a date wrapper.
        Module = new PropertyString(_XDW_SIZEOF_PKIMODULENAME);
        SubjectDN = new PropertyString(512);
        Subject = new PropertyString(256);
        IssuerDN = new PropertyString(512);
        Issuer = new PropertyString(256);
        NotBefore = new PropertyString(32);
        NotAfter = new PropertyString(32);
        Serial = new PropertyString(64);
        // The certificate starts as an empty array rather than null, so Length can be read on a
        // new instance without a null check.
        SignerCert = new Byte[0];
        Remarks = new PropertyString(64);
        SigningTime = new PropertyDateTime("");
        DocVerificationStatus = new PropertySignaturePkiDocument();
        CertVerificationType = new PropertySignaturePkiType();
        CertVerificationStatus = new PropertySignaturePkiCert();
      }

      /// <summary>コンストラクタ(Copy)</summary>
      public XDW_SIGNATURE_PKI_INFO_V5(XDW_SIGNATURE_PKI_INFO_V5 src) {
        // The copy constructor repeats the default constructor's arguments field by field, filling
        // each wrapper with src's value.
        Module = new PropertyString(src.Module.Value, _XDW_SIZEOF_PKIMODULENAME);
        SubjectDN = new PropertyString(src.SubjectDN.Value, 512);
        Subject = new PropertyString(src.Subject.Value, 256);
        IssuerDN = new PropertyString(src.IssuerDN.Value, 512);
        Issuer = new PropertyString(src.Issuer.Value, 256);
        NotBefore = new PropertyString(src.NotBefore.Value, 32);
        NotAfter = new PropertyString(src.NotAfter.Value, 32);
        Serial = new PropertyString(src.Serial.Value, 64);
        // The bytes are copied into a new array through a List<Byte>, so the copy owns its own
        // buffer. For example, a 3-byte source gives a separate 3-byte array with the same
        // contents.
        SignerCert = (src.SignerCert != null) ? new List<Byte>(src.SignerCert).ToArray() : null;
        Remarks = new PropertyString(src.Remarks.Value, 64);
        SigningTime = new PropertyDateTime(src.SigningTime.Value);
        DocVerificationStatus = new PropertySignaturePkiDocument(src.DocVerificationStatus.Value);
        CertVerificationType = new PropertySignaturePkiType(src.CertVerificationType.Value);
        CertVerificationStatus = new PropertySignaturePkiCert(src.CertVerificationStatus.Value);
      }

      /// <summary>文書検証結果メッセージ</summary>
      public string DocVerificationStatusMessage {
        get {
          // The text is computed on each read from the current DocVerificationStatus value.
          return signaturePkiDocumentMessage(DocVerificationStatus.Value);
        }
      }

      /// <summary>証明書検証結果メッセージ</summary>
      public string CertVerificationTypeMessage {
        get {
          // The text is mapped from CertVerificationType on every read; it describes the kind of
          // verification, not its result.
          return signaturePkiTypeMessage(CertVerificationType.Value);
        }
      }

      /// <summary>証明書検証結果メッセージ</summary>
      public string CertVerificationStatusMessage {
        get {
          // The text is mapped from CertVerificationStatus on every read.
          return signaturePkiCertMessage(CertVerificationStatus.Value);
        }
      }
    }

    /// <summary>署名モジュールの状態</summary>
    public class XDW_SIGNATURE_MODULE_STATUS {
      /// <summary>署名種別</summary>
      public PropertySignatureType SignatureType { get; }

      /// <summary>エラーコード</summary>
      public PropertyInt ErrorStatus { get; }

      /// <summary>印章エラーステータス</summary>
      PropertySignatureStampError mStampErrorStatus;

      /// <summary>
      /// ErrorStatus is read as a stamp error only when SignatureType is STAMP. For any other type,
      /// the getter returns the cached wrapper unchanged, holding its constructor default or the
      /// last value synced into it. Because the write happens inside the getter, reading this
      /// property changes mStampErrorStatus.
      /// </summary>
      public PropertySignatureStampError StampErrorStatus {
        get {
          if( SignatureType.Value == XDW_SIGNATURE.STAMP ) {
            // For example, with SignatureType STAMP and ErrorStatus 0, Value becomes
            // (XDW_SIGNATURE_STAMP_ERROR)0. The enum cast goes by numeric value and does not check
            // range.
            mStampErrorStatus.Value = (XDW_SIGNATURE_STAMP_ERROR)ErrorStatus.Value;
          }
          return mStampErrorStatus;
        }
      }

      /// <summary>印章エラーステータスメッセージ</summary>
      public string StampErrorStatusMessage {
        // Non-stamp types get an empty string instead of a mapping of a stale cached value. For
        // STAMP, the lookup goes through the StampErrorStatus getter, which refreshes the cache
        // first.
        get {
          if( SignatureType.Value == XDW_SIGNATURE.STAMP ) {
            return signatureStampErrorMessage(StampErrorStatus.Value);
          }
          return "";
        }
      }

      /// <summary>PKIエラーステータス</summary>
      PropertySignaturePkiError mPkiErrorStatus;

      /// <summary>
      /// This follows the same scheme as StampErrorStatus. PKI_SHA1 and PKI_SHA256 both refresh
      /// mPkiErrorStatus from ErrorStatus, while STAMP and any other type leave the cache as it
      /// was.
      /// </summary>
      public PropertySignaturePkiError PkiErrorStatus {
        get {
          switch( SignatureType.Value ) {
            case XDW_SIGNATURE.PKI_SHA1:
            case XDW_SIGNATURE.PKI_SHA256:
              mPkiErrorStatus.Value = (XDW_SIGNATURE_PKI_ERROR)ErrorStatus.Value;
              break;
          }
          return mPkiErrorStatus;
        }
      }

      /// <summary>PKIエラーステータスメッセージ</summary>
      public string PkiErrorStatusMessage {
        // The lookup runs only for the two PKI types, and only through the PkiErrorStatus getter,
        // so the cached value is synced before it is mapped.
        get {
          switch( SignatureType.Value ) {
            case XDW_SIGNATURE.PKI_SHA1:
            case XDW_SIGNATURE.PKI_SHA256:
              return signaturePkiErrorMessage(PkiErrorStatus.Value);
          }
          return "";
        }
      }


      /// <summary>エラーステータスメッセージ</summary>
      public string ErrorStatusMessage {
        // This is one entry point that picks the message mapper from SignatureType, so callers
        // need not know which error enum applies. Each branch reads through the matching getter,
        // which syncs its cache before the lookup. Any other type gives an empty string.
        get {
          switch( SignatureType.Value ) {
            case XDW_SIGNATURE.STAMP:
              return signatureStampErrorMessage(StampErrorStatus.Value);
            case XDW_SIGNATURE.PKI_SHA1:
            case XDW_SIGNATURE.PKI_SHA256:
              return signaturePkiErrorMessage(PkiErrorStatus.Value);
          }
          return "";
        }
      }

      /// <summary>コンストラクタ</summary>
      public XDW_SIGNATURE_MODULE_STATUS() {
        // The two error wrappers are private caches that their getters fill later, so they are
        // created here without values.
        SignatureType = new PropertySignatureType();
        ErrorStatus = new PropertyInt(0);
        mStampErrorStatus = new PropertySignatureStampError();
        mPkiErrorStatus = new PropertySignaturePkiError();
      }

      /// <summary>コンストラクタ(Copy)</summary>
      public XDW_SIGNATURE_MODULE_STATUS(XDW_SIGNATURE_MODULE_STATUS src) {
        // Only SignatureType and ErrorStatus are carried over, and InitializeStatus is not called,
        // so the source's error code survives. The two error wrappers are new and take the copied
        // code the first time the matching getter is read.
        SignatureType = new PropertySignatureType(src.SignatureType.Value);
        ErrorStatus = new PropertyInt(src.ErrorStatus.Value, 0);
        mStampErrorStatus = new PropertySignatureStampError();
        mPkiErrorStatus = new PropertySignaturePkiError();
      }

      /// <summary>コンストラクタ(Copy)</summary>
      public XDW_SIGNATURE_MODULE_STATUS(XDW_SIGNATURE signtatureType) {
        // ErrorStatus starts at 0 and InitializeStatus then overwrites it by type. SignatureType
        // must be assigned first because InitializeStatus switches on it.
        SignatureType = new PropertySignatureType(signtatureType);
        ErrorStatus = new PropertyInt(0);
        mStampErrorStatus = new PropertySignatureStampError();
        mPkiErrorStatus = new PropertySignaturePkiError();
        InitializeStatus();
      }

      /// <summary>
      /// Sets ErrorStatus to the starting code for the current SignatureType: 0 for STAMP, 1 for
      /// either PKI type, and no change for any other type. The error getters read ErrorStatus on
      /// demand, so the reset shows on their next read. For example, after a reset a PKI_SHA256
      /// status reports (XDW_SIGNATURE_PKI_ERROR)1.
      /// </summary>
      public void InitializeStatus() {
        switch( SignatureType.Value ) {
          case XDW_SIGNATURE.STAMP:
            ErrorStatus.Value = 0;
            break;
          case XDW_SIGNATURE.PKI_SHA1:
          case XDW_SIGNATURE.PKI_SHA256:
            ErrorStatus.Value = 1;
            break;
          default:
            break;
        }
      }
    }

    /// <summary>変換フォーマットを作成時のオプション設定用構造体.v3</summary>
    public class XDW_CREATE_OPTION {
      /// <summary>画像を設定サイズに合わせて縮小するか否か</summary>
      public PropertyFitImage FitImage { get; }

      /// <summary>変換作成時に圧縮するか設定</summary>
      public PropertyCompressCreate Compress { get; }

      /// <summary>作成するファイルの倍率 [%]</summary>
      public PropertyInt Zoom { get; }

      /// <summary>作成するファイルのサイズ(横) [mm]</summary>
      public PropertyInt Width { get; }

      /// <summary>作成するファイルのサイズ(縦) [mm]</summary>
      public PropertyInt Height { get; }

      /// <summary>作成するファイルの挿入位置(ページ端から左) [mm]</summary>
      public PropertyHorPos HorPos { get; }

      /// <summary>作成するファイルの挿入位置(ページ端から上) [mm]</summary>
      public PropertyVerPos VerPos { get; }

      /// <summary>コンストラクタ</summary>
      public XDW_CREATE_OPTION() {
        // Zoom is built with 0, while Width and Height are built with 2. FitImage, Compress,
        // HorPos and VerPos start at their wrappers' own defaults. The copy constructor repeats
        // each number pairing.
        FitImage = new PropertyFitImage();
        Compress = new PropertyCompressCreate();
        Zoom = new PropertyInt(0);
        Width = new PropertyInt(2);
        Height = new PropertyInt(2);
        HorPos = new PropertyHorPos();
        VerPos = new PropertyVerPos();
      }

      /// <summary>コンストラクタ(Copy)</summary>
      public XDW_CREATE_OPTION(XDW_CREATE_OPTION src) {
        // Each wrapper is rebuilt from src's value, with the same numeric arguments as above.
        FitImage = new PropertyFitImage(src.FitImage.Value);
        Compress = new PropertyCompressCreate(src.Compress.Value);
        Zoom = new PropertyInt(src.Zoom.Value, 0);
        Width = new PropertyInt(src.Width.Value, 2);
        Height = new PropertyInt(src.Height.Value, 2);
        HorPos = new PropertyHorPos(src.HorPos.Value);
        VerPos = new PropertyVerPos(src.VerPos.Value);
      }
    }

    /// <summary>変換フォーマットを作成時のオプション設定用構造体.Ex</summary>
    public class XDW_CREATE_OPTION_EX {
      /// <summary>画像を設定サイズに合わせて縮小するか否か</summary>
      public PropertyFitImage FitImage { get; }

      /// <summary>変換作成時に圧縮するか設定</summary>
      public PropertyCompressCreate Compress { get; }

      /// <summary>作成するファイルのサイズ(横) [mm]</summary>
      public PropertyInt Width { get; }

      /// <summary>作成するファイルのサイズ(縦) [mm]</summary>
      public PropertyInt Height { get; }

      /// <summary>作成するファイルの挿入位置(ページ端から左) [mm]</summary>
      public PropertyHorPos HorPos { get; }

      /// <summary>作成するファイルの挿入位置(ページ端から上) [mm]</summary>
      public PropertyVerPos VerPos { get; }

      /// <summary>作成するファイルのページ内拡大度設定 [倍]</summary>
      public PropertyInt ZoomDetail { get; }

      /// <summary>コンストラクタ</summary>
      public XDW_CREATE_OPTION_EX() {
        // Compared with XDW_CREATE_OPTION, Zoom is gone and ZoomDetail is added, built with 3
        // where Width and Height use 2. The copy constructor keeps these same pairings.
        FitImage = new PropertyFitImage();
        Compress = new PropertyCompressCreate();
        Width = new PropertyInt(2);
        Height = new PropertyInt(2);
        HorPos = new PropertyHorPos();
        VerPos = new PropertyVerPos();
        ZoomDetail = new PropertyInt(3);
      }

      /// <summary>コンストラクタ(Copy)</summary>
      public XDW_CREATE_OPTION_EX(XDW_CREATE_OPTION_EX src) {
        // Each wrapper is rebuilt from src's value, with ZoomDetail keeping its 3.
        FitImage = new PropertyFitImage(src.FitImage.Value);
        Compress = new PropertyCompressCreate(src.Compress.Value);
        Width = new PropertyInt(src.Width.Value, 2);
        Height = new PropertyInt(src.Height.Value, 2);
        HorPos = new PropertyHorPos(src.HorPos.Value);
        VerPos = new PropertyVerPos(src.VerPos.Value);
        ZoomDetail = new PropertyInt(src.ZoomDetail.Value, 3);
      }
    }


    /// <summary>変換フォーマットを作成時のオプション設定用構造体.Ex2</summary>
    public class XDW_CREATE_OPTION_EX2 {
      /// <summary>画像を設定サイズに合わせて縮小するか否か</summary>
      public PropertyFitImage FitImage { get; }

      /// <summary>変換作成時に圧縮するか設定</summary>
      public PropertyCompressCreate Compress { get; }

      /// <summary>作成するファイルのサイズ(横) [mm]</summary>
      public PropertyInt Width { get; }

      /// <summary>作成するファイルのサイズ(縦) [mm]</summary>
      public PropertyInt Height { get; }

      /// <summary>作成するファイルの挿入位置(ページ端から左) [mm]</summary>
      public PropertyHorPos HorPos { get; }

      /// <summary>作成するファイルの挿入位置(ページ端から上) [mm]</summary>
      public PropertyVerPos VerPos { get; }

      /// <summary>作成するファイルのページ内拡大度設定 [倍]</summary>
      public PropertyInt ZoomDetail { get; }

      /// <summary>作成するファイルの文書内最大用紙サイズを取得するか否か</summary>
      public PropertyMaxPaperSize MaxPaperSize { get; }

      /// <summary>コンストラクタ</summary>
      public XDW_CREATE_OPTION_EX2() {
        // The fields and arguments match XDW_CREATE_OPTION_EX, plus MaxPaperSize, which starts at
        // its wrapper's default.
        FitImage = new PropertyFitImage();
        Compress = new PropertyCompressCreate();
        Width = new PropertyInt(2);
        Height = new PropertyInt(2);
        HorPos = new PropertyHorPos();
        VerPos = new PropertyVerPos();
        ZoomDetail = new PropertyInt(3);
        MaxPaperSize = new PropertyMaxPaperSize();
      }

      /// <summary>コンストラクタ(Copy)</summary>
      public XDW_CREATE_OPTION_EX2(XDW_CREATE_OPTION_EX2 src) {
        // MaxPaperSize is copied along with the fields shared with the Ex form. A field added to
        // this class needs a line here too, because a getter-only property left unassigned in the
        // copy stays null.
        FitImage = new PropertyFitImage(src.FitImage.Value);
        Compress = new PropertyCompressCreate(src.Compress.Value);
        Width = new PropertyInt(src.Width.Value, 2);
        Height = new PropertyInt(src.Height.Value, 2);
        HorPos = new PropertyHorPos(src.HorPos.Value);
        VerPos = new PropertyVerPos(src.VerPos.Value);
        ZoomDetail = new PropertyInt(src.ZoomDetail.Value, 3);
        MaxPaperSize = new PropertyMaxPaperSize(src.MaxPaperSize.Value);
      }
    }

    /// <summary>インデックス領域用Rect構造体.v3</summary>
    public class XDW_RECT {
      /// <summary>
      /// The four edges are independent PropertyInt wrappers. Width and Height below are built over
      /// these wrapper objects instead of being stored as separate numbers.
      /// </summary>
      public PropertyInt Left { get; }

      public PropertyInt Top { get; }

      public PropertyInt Right { get; }

      public PropertyInt Bottom { get; }

      /// <summary>
      /// Width receives this rectangle's Left and Right wrapper objects themselves, not copies of
      /// their values.
      /// </summary>
      public PropertyWidth Width { get; }

      /// <summary>
      /// Height likewise receives the Top and Bottom wrapper objects.
      /// </summary>
      public PropertyHeight Height { get; }

      /// <summary>
      /// Width and Height must be built after the edges. If Left, Right, Top or Bottom were read
      /// before being assigned, null would be handed to the derived wrappers.
      /// </summary>
      public XDW_RECT() {
        Left = new PropertyInt(2);
        Top = new PropertyInt(2);
        Right = new PropertyInt(2);
        Bottom = new PropertyInt(2);
        Width = new PropertyWidth(Left, Right, 2);
        Height = new PropertyHeight(Top, Bottom, 2);
      }

      /// <summary>
      /// The parameters come in top, right, bottom, left order, while the assignments start with
      /// Left. For example, new XDW_RECT(10, 200, 150, 20) gives Left 20, Top 10, Right 200 and
      /// Bottom 150.
      /// </summary>
      public XDW_RECT(int top, int right, int bottom, int left) {
        Left = new PropertyInt(left, 2);
        Top = new PropertyInt(top, 2);
        Right = new PropertyInt(right, 2);
        Bottom = new PropertyInt(bottom, 2);
        Width = new PropertyWidth(Left, Right, 2);
        Height = new PropertyHeight(Top, Bottom, 2);
      }

      /// <summary>
      /// This takes text in the same top, right, bottom, left order. The PropertyInt(string, int)
      /// constructor handles each string, so it decides what happens on empty or non-numeric input.
      /// </summary>
      public XDW_RECT(string top, string right, string bottom, string left) {
        Left = new PropertyInt(left, 2);
        Top = new PropertyInt(top, 2);
        Right = new PropertyInt(right, 2);
        Bottom = new PropertyInt(bottom, 2);
        Width = new PropertyWidth(Left, Right, 2);
        Height = new PropertyHeight(Top, Bottom, 2);
      }

      /// <summary>コンストラクタ(Copy)</summary>
      public XDW_RECT(XDW_RECT src) {
        // Only the four edge values are copied. Width and Height are then built over this
        // instance's new edge wrappers, not src's, so editing an edge on the copy leaves src's
        // wrappers untouched.
        Left = new PropertyInt(src.Left.Value, 2);
        Top = new PropertyInt(src.Top.Value, 2);
        Right = new PropertyInt(src.Right.Value, 2);
        Bottom = new PropertyInt(src.Bottom.Value, 2);
        Width = new PropertyWidth(Left, Right, 2);
        Height = new PropertyHeight(Top, Bottom, 2);
      }
    }

    /// <summary>ノイズ除去時に発見された枠情報.v4.2</summary>
    public class XDW_FOUND_RECT {
      /// <summary>
      /// Unlike XDW_RECT, this type stores Width and Height directly instead of Right and Bottom,
      /// so the constructors that take an XDW_RECT turn edges into sizes.
      /// </summary>
      public PropertyInt Left { get; }

      public PropertyInt Top { get; }

      public PropertyInt Width { get; }

      public PropertyInt Height { get; }

      public PropertyFoundRectStatus Status { get; }

      /// <summary>
      /// All four numbers are built with 2, and Status takes its wrapper's default.
      /// </summary>
      public XDW_FOUND_RECT() {
        Left = new PropertyInt(2);
        Top = new PropertyInt(2);
        Width = new PropertyInt(2);
        Height = new PropertyInt(2);
        Status = new PropertyFoundRectStatus();
      }

      /// <summary>
      /// Width is Right - Left and Height is Bottom - Top, read from rect's edge values rather than
      /// from its Width and Height wrappers. For example, Left 20, Top 10, Right 200, Bottom 150
      /// gives Width 180 and Height 140. Nothing checks the edge order, so Right below Left gives a
      /// negative Width.
      /// </summary>
      public XDW_FOUND_RECT(XDW_RECT rect) {
        Left = new PropertyInt(rect.Left.Value, 2);
        Top = new PropertyInt(rect.Top.Value, 2);
        Width = new PropertyInt(rect.Right.Value - rect.Left.Value, 2);
        Height = new PropertyInt(rect.Bottom.Value - rect.Top.Value, 2);
        Status = new PropertyFoundRectStatus();
      }

      /// <summary>
      /// This does the same edge-to-size conversion, but Status takes the given value instead of
      /// the default.
      /// </summary>
      public XDW_FOUND_RECT(XDW_RECT rect, XDW_FOUND_RECT_STATUS status) {
        Left = new PropertyInt(rect.Left.Value, 2);
        Top = new PropertyInt(rect.Top.Value, 2);
        Width = new PropertyInt(rect.Right.Value - rect.Left.Value, 2);
        Height = new PropertyInt(rect.Bottom.Value - rect.Top.Value, 2);
        Status = new PropertyFoundRectStatus(status);
      }

      /// <summary>
      /// The Japanese-named status enum is cast to XDW_FOUND_RECT_STATUS by its underlying number.
      /// For the status to mean the same thing, each member must share its numeric value with the
      /// matching member of the other enum.
      /// </summary>
      public XDW_FOUND_RECT(XDW_RECT rect, XDW_FOUND_RECT_STATUS_JA status) {
        Left = new PropertyInt(rect.Left.Value, 2);
        Top = new PropertyInt(rect.Top.Value, 2);
        Width = new PropertyInt(rect.Right.Value - rect.Left.Value, 2);
        Height = new PropertyInt(rect.Bottom.Value - rect.Top.Value, 2);
        Status = new PropertyFoundRectStatus((XDW_FOUND_RECT_STATUS)status);
      }

      /// <summary>コンストラクタ(Copy)</summary>
      public XDW_FOUND_RECT(XDW_FOUND_RECT src) {
        // The stored size is copied as is, with no edge arithmetic.
        Left = new PropertyInt(src.Left.Value, 2);
        Top = new PropertyInt(src.Top.Value, 2);
        Width = new PropertyInt(src.Width.Value, 2);
        Height = new PropertyInt(src.Height.Value, 2);
        Status = new PropertyFoundRectStatus(src.Status.Value);
      }
    }

    /// <summary>OCR結果.v3.1</summary>
    public class XDW_OCR_TEXTINFO {
      /// <summary>代表矩形の幅(ピクセル)</summary>
      public PropertyInt Width { get; }

      /// <summary>代表矩形の高さ(ピクセル)</summary>
      public PropertyInt Height { get; }

      /// <summary>OCR処理で対象となる文字セット範囲</summary>
      public PropertyCharSet Charset { get; }

      /// <summary>OCR結果認識テキスト</summary>
      public PropertyString Text { get; }

      /// <summary>行矩形情報</summary>
      public XDW_RECT[] LineRect { get; set; }

      /// <summary>コンストラクタ</summary>
      public XDW_OCR_TEXTINFO() {
        // Text is built with Int32.MaxValue, where the other string fields get small fixed
        // numbers. LineRect starts as an empty array, not null.
        Width = new PropertyInt(2);
        Height = new PropertyInt(2);
        Charset = new PropertyCharSet();
        Text = new PropertyString(Int32.MaxValue);
        LineRect = new XDW_RECT[0];
      }

      /// <summary>コンストラクタ(Copy)</summary>
      public XDW_OCR_TEXTINFO(XDW_OCR_TEXTINFO src) {
        // The three wrappers are rebuilt from src's values with the same arguments as the default
        // constructor.
        Width = new PropertyInt(src.Width.Value, 2);
        Height = new PropertyInt(src.Height.Value, 2);
        Charset = new PropertyCharSet(src.Charset.Value);
        Text = new PropertyString(src.Text.Value, Int32.MaxValue);
        // A new array is made through List<XDW_RECT>, but its elements are the same XDW_RECT
        // objects held by src. Editing a line rectangle's edge through the copy therefore changes
        // it in src as well. A null LineRect stays null.
        LineRect = (src.LineRect != null) ? new List<XDW_RECT>(src.LineRect).ToArray() : null;
      }
    }

    /// <summary>単一画像ファイルOCR処理オプション.v5</summary>
    public class XDW_OCRIMAGE_OPTION {
      /// <summary>解像度</summary>
      public PropertyInt Dpi { get; }

      /// <summary>ノイズ除去の処理方法</summary>
      public PropertyReduceNoise NoiseReduction { get; }

      /// <summary>優先事項</summary>
      public PropertyOcrPriority Priority { get; }

      /// <summary>コンストラクタ</summary>
      public XDW_OCRIMAGE_OPTION() {
        // Dpi is built with 0, and the copy constructor repeats that 0. NoiseReduction and
        // Priority take their wrappers' defaults.
        Dpi = new PropertyInt(0);
        NoiseReduction = new PropertyReduceNoise();
        Priority = new PropertyOcrPriority();
      }

      /// <summary>コンストラクタ(Copy)</summary>
      public XDW_OCRIMAGE_OPTION(XDW_OCRIMAGE_OPTION src) {
        // Each option is rebuilt from src's value.
        Dpi = new PropertyInt(src.Dpi.Value, 0);
        NoiseReduction = new PropertyReduceNoise(src.NoiseReduction.Value);
        Priority = new PropertyOcrPriority(src.Priority.Value);
      }
    }

    /// <summary>OCR処理オプション(v4/v5共通).v4.2</summary>
    public abstract class XDW_OCR_OPTION_ABSTRACT {
      /// <summary>ノイズ除去の処理方法</summary>
      public abstract PropertyReduceNoise NoiseReduction { get; }
      /// <summary>画像の水平・垂直を自動で矯正</summary>
      public abstract PropertyToggle AutoDeskew { get; }
    }

    /// <summary>OCR処理オプションStructure.v5</summary>
    public partial class XDW_OCR_OPTION_V5 : XDW_OCR_OPTION_ABSTRACT {
      /// <summary>ノイズ除去の処理方法</summary>
      public override PropertyReduceNoise NoiseReduction { get; }

      /// <summary>OCRで認識する言語</summary>
      public PropertyOcrLanguage Language { get; }

      /// <summary>スペース挿入の成否</summary>
      public PropertyToggle InsertSpaceCharacter { get; }

      /// <summary>日本語知識処理レベル</summary>
      public PropertyInt JapaneseKnowledgeProcessing { get; }

      /// <summary>同一文書の取扱い対象</summary>
      public PropertyOcrForm Form { get; }

      /// <summary>単段組みと多段組みの選択</summary>
      public PropertyOcrColumn Column { get; }

      /// <summary>処理表示の成否</summary>
      public PropertyToggle DisplayProcess { get; }

      /// <summary>画像の水平・垂直を自動で矯正</summary>
      public override PropertyToggle AutoDeskew { get; }

      /// <summary>処理範囲</summary>
      public XDW_RECT[] AreaRects {
        // Unlike the wrapper members, AreaRects is settable, so a caller can replace the whole
        // array, even with null.
        get; set;
      }

      /// <summary>コンストラクタ</summary>
      public XDW_OCR_OPTION_V5() {
        // NoiseReduction and AutoDeskew override the abstract members, so code holding an
        // XDW_OCR_OPTION_ABSTRACT reaches these same wrappers. AreaRects starts empty rather than
        // null.
        NoiseReduction = new PropertyReduceNoise();
        Language = new PropertyOcrLanguage();
        InsertSpaceCharacter = new PropertyToggle();
        // JapaneseKnowledgeProcessing is a plain PropertyInt built with 0, not an enum wrapper, so
        // the type does not limit its range.
        JapaneseKnowledgeProcessing = new PropertyInt(0);
        Form = new PropertyOcrForm();
        Column = new PropertyOcrColumn();
        DisplayProcess = new PropertyToggle();
        AutoDeskew = new PropertyToggle();
        AreaRects = new XDW_RECT[0];
      }
    }

    /// <summary>OCR処理オプションStructure.v4</summary>
    public class XDW_OCR_OPTION_V4 : XDW_OCR_OPTION_ABSTRACT {
      /// <summary>ノイズ除去の処理方法</summary>
      public override PropertyReduceNoise NoiseReduction { get; }

      /// <summary>OCRで認識する言語</summary>
      public PropertyOcrLanguage Language { get; }

      /// <summary>スペース挿入の成否</summary>
      public PropertyToggle InsertSpaceCharacter { get; }

      /// <summary>日本語知識処理レベル</summary>
      public PropertyInt JapaneseKnowledgeProcessing { get; }

      /// <summary>同一文書の取扱い対象</summary>
      public PropertyOcrForm Form { get; }

      /// <summary>単段組みと多段組みの選択</summary>
      public PropertyOcrColumn Column { get; }

      /// <summary>処理表示の成否</summary>
      public PropertyToggle DisplayProcess { get; }

      /// <summary>画像の水平・垂直を自動で矯正</summary>
      public override PropertyToggle AutoDeskew { get; }

      /// <summary>コンストラクタ</summary>
      public XDW_OCR_OPTION_V4() {
        // The members and defaults match XDW_OCR_OPTION_V5, but there is no AreaRects.
        NoiseReduction = new PropertyReduceNoise();
        Language = new PropertyOcrLanguage();
        InsertSpaceCharacter = new PropertyToggle();
        JapaneseKnowledgeProcessing = new PropertyInt(0);
        Form = new PropertyOcrForm();
        Column = new PropertyOcrColumn();
        DisplayProcess = new PropertyToggle();
        AutoDeskew = new PropertyToggle();
      }

      /// <summary>コンストラクタ(Copy)</summary>
      public XDW_OCR_OPTION_V4(XDW_OCR_OPTION_V4 src) {
        // Every wrapper is rebuilt from src, including the two overridden ones. Code that reads
        // the copy through XDW_OCR_OPTION_ABSTRACT therefore gets the copy's own NoiseReduction
        // and AutoDeskew objects.
        NoiseReduction = new PropertyReduceNoise(src.NoiseReduction.Value);
        Language = new PropertyOcrLanguage(src.Language.Value);
        InsertSpaceCharacter = new PropertyToggle(src.InsertSpaceCharacter.Value);
        JapaneseKnowledgeProcessing = new PropertyInt(src.JapaneseKnowledgeProcessing.Value, 0);
        Form = new PropertyOcrForm(src.Form.Value);
        Column = new PropertyOcrColumn(src.Column.Value);
        DisplayProcess = new PropertyToggle(src.DisplayProcess.Value);
        AutoDeskew = new PropertyToggle(src.AutoDeskew.Value);
      }
    }
  }
}
