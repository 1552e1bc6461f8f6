/*
 * Serves a Web Forms page for a temporary GRN. On first load it copies hospital and store settings
 * (rounding digits, tax basis, cess, GST flags) into hidden inputs. It then opens either a blank
 * receipt or a saved one, chosen by the GrcSLNO query value, in edit ("Y") or view ("V") mode,
 * with its items and each item's nested batch rows. Later postbacks read those hidden inputs back
 * instead of querying again, so they act as shared state alongside ViewState["params"], which
 * Page_Load must fill before GetGRNbasedParameters reads it. Handlers rebuild the batch popup from
 * posted inputs, recompute batch tax, rebuild the offer-item table, save a direct store issue to a
 * store or outlet, and cancel the receipt with a reason.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Cylaza.Mediware.CAS.Core;
using Cylaza.Mediware.CAS.Domain;
using System.Data;
using System.Globalization;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


namespace ASP
{
    public partial class PharmacyStore_TemporaryGRN : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        private global::System.Web.UI.HtmlControls.HtmlInputButton _btnPrint;
        private global::System.Web.UI.HtmlControls.HtmlInputButton _BtnConvert;
        private global::System.Web.UI.HtmlControls.HtmlInputButton _btnNew;
        private global::System.Web.UI.HtmlControls.HtmlInputButton _btnTc;
        private global::System.Web.UI.HtmlControls.HtmlInputHidden _hdnLastPurchaseData;
        private global::System.Web.UI.HtmlControls.HtmlInputButton _btnRecalBindRepeter;
        private global::System.Web.UI.HtmlControls.HtmlGenericControl _divFooterTools;
        private global::System.Web.UI.WebControls.ImageButton _btnBatchClose;
        private global::System.Web.UI.HtmlControls.HtmlTableCell _TdItemInformation;
        private global::System.Web.UI.HtmlControls.HtmlTableCell _TdLastPurchaseDetails;
        private global::System.Web.UI.HtmlControls.HtmlInputHidden _hdnBatchId;
        private global::System.Web.UI.WebControls.Repeater _rptBatchdetails;
        private global::System.Web.UI.HtmlControls.HtmlInputButton _btnAddBatchDetails;
        private global::System.Web.UI.HtmlControls.HtmlGenericControl _divBatchDetails;
        private global::System.Web.UI.WebControls.ImageButton _BtnDirectStoreIssueClose;
        private global::System.Web.UI.WebControls.DropDownList _ddlHospital;
        private global::System.Web.UI.WebControls.DropDownList _ddltype;
        private global::System.Web.UI.HtmlControls.HtmlInputText _txtOutLet;
        private global::System.Web.UI.HtmlControls.HtmlInputHidden _hidOuCode;
        private global::System.Web.UI.HtmlControls.HtmlInputHidden _hidOucType;
        private global::System.Web.UI.HtmlControls.HtmlTableRow _troutlet;
        private global::System.Web.UI.HtmlControls.HtmlInputText _txtStore;
        private global::System.Web.UI.HtmlControls.HtmlInputHidden _hidStore;
        private global::System.Web.UI.HtmlControls.HtmlTableRow _trStore;
        private global::System.Web.UI.HtmlControls.HtmlInputText _txtIssuedBy;
        private global::System.Web.UI.HtmlControls.HtmlInputText _txtReceivedBy;
        private global::System.Web.UI.HtmlControls.HtmlInputButton _BtsSaveDirectStoreIssue;
        private global::System.Web.UI.HtmlControls.HtmlInputButton _BtnClose;
        private global::System.Web.UI.HtmlControls.HtmlGenericControl _DivDIrectIssue;
        private global::System.Web.UI.HtmlControls.HtmlTextArea _txtCancelReason;
        private global::System.Web.UI.HtmlControls.HtmlInputButton _btnOkCancel;
        private global::System.Web.UI.HtmlControls.HtmlGenericControl _divCancelReason;
        private global::System.Web.UI.HtmlControls.HtmlGenericControl _DivContents;
        private global::System.Web.UI.HtmlControls.HtmlGenericControl _DivPopUp;
        private global::System.Web.UI.HtmlControls.HtmlInputHidden _hdnpoApprovalParameter;
        private global::System.Web.UI.HtmlControls.HtmlInputButton _BtnRebindTax;
        private global::System.Web.UI.UpdatePanel _UpdHome;
        private global::System.Web.UI.HtmlControls.HtmlForm _form1;
        private global::System.Web.UI.HtmlControls.HtmlGenericControl _DivOfferItemSearch;
        private global::System.Web.UI.HtmlControls.HtmlInputText _txtDate;
        private global::System.Web.UI.HtmlControls.HtmlInputText _txtDated;
        private global::System.Web.UI.HtmlControls.HtmlInputText _txtGrnNo;
        private global::System.Web.UI.HtmlControls.HtmlInputText _txtSupplierName;
        private global::System.Web.UI.HtmlControls.HtmlInputHidden _hidRateRount;
        private global::System.Web.UI.HtmlControls.HtmlInputHidden _hidTotalDecimal;
        private global::System.Web.UI.HtmlControls.HtmlInputHidden _hidQtyRound;
        private global::System.Web.UI.HtmlControls.HtmlInputHidden _hidtaxCalcBased;
        private global::System.Web.UI.HtmlControls.HtmlInputHidden _hidCesPercent;
        private global::System.Web.UI.HtmlControls.HtmlInputHidden _HidSupplierBasedItem;
        private global::System.Web.UI.HtmlControls.HtmlInputHidden _hidGrnSlno;
        private global::System.Web.UI.HtmlControls.HtmlInputHidden _hidGST;
        private global::System.Web.UI.HtmlControls.HtmlInputHidden _hidcgsttin;
        private global::System.Web.UI.HtmlControls.HtmlInputHidden _hidigstin;
        private global::System.Web.UI.HtmlControls.HtmlInputButton _btnDelete;
        private global::System.Web.UI.HtmlControls.HtmlInputCheckBox _chkGstInterState;
        private global::System.Web.UI.HtmlControls.HtmlGenericControl _lblGstInterState;
        private global::System.Web.UI.HtmlControls.HtmlGenericControl _DivGSTtaxDisplay;
        private global::System.Web.UI.WebControls.Repeater _rptGrnItems;
        /// <summary>
        /// Shared helper for the session check in Page_Load and for registering the client scripts
        /// the handlers send back, such as alerts and popup toggles.
        /// </summary>
        private GeneralFunctions _genFun = new GeneralFunctions();
        /// <summary>
        /// Receives the Edit query value in Page_Load on each request, postbacks included; as a
        /// plain field it is not kept between requests.
        /// </summary>
        private string editmode;

        /// <summary>
        /// Control properties like this one wrap a backing field; the Synchronized setter takes a
        /// lock on the page instance while assigning, and properties without server handlers just
        /// store the value.
        /// </summary>
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputButton btnPrint
        {
            get
            {
                return _btnPrint;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnPrint = value;
            }
        }
        /// <summary>
        /// The setter detaches BtnConvert_ServerClick from the old button before storing the new
        /// one and attaches it afterwards, so the handler follows whichever instance is assigned
        /// and reassigning the same button does not attach it twice; removing with a freshly
        /// created delegate works because delegates to the same method and target compare equal.
        /// </summary>
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputButton BtnConvert
        {
            get
            {
                return _BtnConvert;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler __handler = new System.EventHandler(BtnConvert_ServerClick);
                if ((_BtnConvert != null))
                {
                    _BtnConvert.ServerClick -= __handler;
                }
                _BtnConvert = value;
                if ((_BtnConvert != null))
                {
                    _BtnConvert.ServerClick += __handler;
                }
            }
        }
        /// <summary>
        /// Same detach-then-attach pattern, here wiring btnNew_ServerClick, which reopens the page
        /// in new mode.
        /// </summary>
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputButton btnNew
        {
            get
            {
                return _btnNew;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler __handler = new System.EventHandler(btnNew_ServerClick);
                if ((_btnNew != null))
                {
                    _btnNew.ServerClick -= __handler;
                }
                _btnNew = value;
                if ((_btnNew != null))
                {
                    _btnNew.ServerClick += __handler;
                }
            }
        }
        /// <summary>
        /// btnTc gets no server handler here; its setter only stores the control.
        /// </summary>
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputButton btnTc
        {
            get
            {
                return _btnTc;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnTc = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputHidden hdnLastPurchaseData
        {
            get
            {
                return _hdnLastPurchaseData;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _hdnLastPurchaseData = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputButton btnRecalBindRepeter
        {
            get
            {
                return _btnRecalBindRepeter;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnRecalBindRepeter = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlGenericControl divFooterTools
        {
            get
            {
                return _divFooterTools;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _divFooterTools = value;
            }
        }
        protected virtual global::System.Web.UI.WebControls.ImageButton btnBatchClose
        {
            get
            {
                return _btnBatchClose;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The image button uses ImageClickEventHandler rather than EventHandler because
                // its Click event carries the click coordinates; the detach-then-attach pattern is
                // otherwise the same.
                System.Web.UI.ImageClickEventHandler __handler = new System.Web.UI.ImageClickEventHandler(btnBatchClose_Click);
                if ((_btnBatchClose != null))
                {
                    _btnBatchClose.Click -= __handler;
                }
                _btnBatchClose = value;
                if ((_btnBatchClose != null))
                {
                    _btnBatchClose.Click += __handler;
                }
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlTableCell TdItemInformation
        {
            get
            {
                return _TdItemInformation;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TdItemInformation = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlTableCell TdLastPurchaseDetails
        {
            get
            {
                return _TdLastPurchaseDetails;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TdLastPurchaseDetails = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputHidden hdnBatchId
        {
            get
            {
                return _hdnBatchId;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _hdnBatchId = value;
            }
        }
        protected virtual global::System.Web.UI.WebControls.Repeater rptBatchdetails
        {
            get
            {
                return _rptBatchdetails;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Both handlers of the popup batch repeater move together: ItemCommand removes a
                // row and ItemDataBound ticks the offer checkbox while rows bind.
                System.Web.UI.WebControls.RepeaterCommandEventHandler __handler1 = new System.Web.UI.WebControls.RepeaterCommandEventHandler(rptBatchdetails_ItemCommand);
                System.Web.UI.WebControls.RepeaterItemEventHandler __handler2 = new System.Web.UI.WebControls.RepeaterItemEventHandler(rptBatchdetails_ItemDataBound);
                if ((_rptBatchdetails != null))
                {
                    _rptBatchdetails.ItemCommand -= __handler1;
                    _rptBatchdetails.ItemDataBound -= __handler2;
                }
                _rptBatchdetails = value;
                if ((_rptBatchdetails != null))
                {
                    _rptBatchdetails.ItemCommand += __handler1;
                    _rptBatchdetails.ItemDataBound += __handler2;
                }
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputButton btnAddBatchDetails
        {
            get
            {
                return _btnAddBatchDetails;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler __handler = new System.EventHandler(btnAddBatchDetails_ServerClick);
                if ((_btnAddBatchDetails != null))
                {
                    _btnAddBatchDetails.ServerClick -= __handler;
                }
                _btnAddBatchDetails = value;
                if ((_btnAddBatchDetails != null))
                {
                    _btnAddBatchDetails.ServerClick += __handler;
                }
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlGenericControl divBatchDetails
        {
            get
            {
                return _divBatchDetails;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _divBatchDetails = value;
            }
        }
        protected virtual global::System.Web.UI.WebControls.ImageButton BtnDirectStoreIssueClose
        {
            get
            {
                return _BtnDirectStoreIssueClose;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.Web.UI.ImageClickEventHandler __handler = new System.Web.UI.ImageClickEventHandler(BtnDirectStoreIssueClose_Click);
                if ((_BtnDirectStoreIssueClose != null))
                {
                    _BtnDirectStoreIssueClose.Click -= __handler;
                }
                _BtnDirectStoreIssueClose = value;
                if ((_BtnDirectStoreIssueClose != null))
                {
                    _BtnDirectStoreIssueClose.Click += __handler;
                }
            }
        }
        protected virtual global::System.Web.UI.WebControls.DropDownList ddlHospital
        {
            get
            {
                return _ddlHospital;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ddlHospital = value;
            }
        }
        protected virtual global::System.Web.UI.WebControls.DropDownList ddltype
        {
            get
            {
                return _ddltype;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The handler runs on the postback after the selection changes;
                // BtnConvert_ServerClick also calls it directly to line up the store and outlet
                // rows with the current type.
                System.EventHandler __handler = new System.EventHandler(ddltype_SelectedIndexChanged);
                if ((_ddltype != null))
                {
                    _ddltype.SelectedIndexChanged -= __handler;
                }
                _ddltype = value;
                if ((_ddltype != null))
                {
                    _ddltype.SelectedIndexChanged += __handler;
                }
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputText txtOutLet
        {
            get
            {
                return _txtOutLet;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtOutLet = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputHidden hidOuCode
        {
            get
            {
                return _hidOuCode;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _hidOuCode = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputHidden hidOucType
        {
            get
            {
                return _hidOucType;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _hidOucType = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlTableRow troutlet
        {
            get
            {
                return _troutlet;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _troutlet = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputText txtStore
        {
            get
            {
                return _txtStore;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtStore = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputHidden hidStore
        {
            get
            {
                return _hidStore;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _hidStore = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlTableRow trStore
        {
            get
            {
                return _trStore;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _trStore = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputText txtIssuedBy
        {
            get
            {
                return _txtIssuedBy;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtIssuedBy = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputText txtReceivedBy
        {
            get
            {
                return _txtReceivedBy;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtReceivedBy = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputButton BtsSaveDirectStoreIssue
        {
            get
            {
                return _BtsSaveDirectStoreIssue;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler __handler = new System.EventHandler(BtsSaveDirectStoreIssue_ServerClick);
                if ((_BtsSaveDirectStoreIssue != null))
                {
                    _BtsSaveDirectStoreIssue.ServerClick -= __handler;
                }
                _BtsSaveDirectStoreIssue = value;
                if ((_BtsSaveDirectStoreIssue != null))
                {
                    _BtsSaveDirectStoreIssue.ServerClick += __handler;
                }
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputButton BtnClose
        {
            get
            {
                return _BtnClose;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler __handler = new System.EventHandler(BtnClose_ServerClick);
                if ((_BtnClose != null))
                {
                    _BtnClose.ServerClick -= __handler;
                }
                _BtnClose = value;
                if ((_BtnClose != null))
                {
                    _BtnClose.ServerClick += __handler;
                }
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlGenericControl DivDIrectIssue
        {
            get
            {
                return _DivDIrectIssue;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DivDIrectIssue = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlTextArea txtCancelReason
        {
            get
            {
                return _txtCancelReason;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtCancelReason = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputButton btnOkCancel
        {
            get
            {
                return _btnOkCancel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler __handler = new System.EventHandler(btnOkCancel_ServerClick);
                if ((_btnOkCancel != null))
                {
                    _btnOkCancel.ServerClick -= __handler;
                }
                _btnOkCancel = value;
                if ((_btnOkCancel != null))
                {
                    _btnOkCancel.ServerClick += __handler;
                }
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlGenericControl divCancelReason
        {
            get
            {
                return _divCancelReason;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _divCancelReason = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlGenericControl DivContents
        {
            get
            {
                return _DivContents;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DivContents = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlGenericControl DivPopUp
        {
            get
            {
                return _DivPopUp;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DivPopUp = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputHidden hdnpoApprovalParameter
        {
            get
            {
                return _hdnpoApprovalParameter;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _hdnpoApprovalParameter = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputButton BtnRebindTax
        {
            get
            {
                return _BtnRebindTax;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler __handler = new System.EventHandler(BtnRebindTax_ServerClick);
                if ((_BtnRebindTax != null))
                {
                    _BtnRebindTax.ServerClick -= __handler;
                }
                _BtnRebindTax = value;
                if ((_BtnRebindTax != null))
                {
                    _BtnRebindTax.ServerClick += __handler;
                }
            }
        }
        protected virtual global::System.Web.UI.UpdatePanel UpdHome
        {
            get
            {
                return _UpdHome;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _UpdHome = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlForm form1
        {
            get
            {
                return _form1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _form1 = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlGenericControl DivOfferItemSearch
        {
            get
            {
                return _DivOfferItemSearch;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DivOfferItemSearch = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputText txtDate
        {
            get
            {
                return _txtDate;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtDate = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputText txtDated
        {
            get
            {
                return _txtDated;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtDated = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputText txtGrnNo
        {
            get
            {
                return _txtGrnNo;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtGrnNo = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputText txtSupplierName
        {
            get
            {
                return _txtSupplierName;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtSupplierName = value;
            }
        }
        /// <summary>
        /// Decimal digits for rates and MRP in the offer table; Page_Load sets it from
        /// HON_INVENTORYDECIMAL or 3, and loadofferitem converts it with Conversions.ToInteger.
        /// </summary>
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputHidden hidRateRount
        {
            get
            {
                return _hidRateRount;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _hidRateRount = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputHidden hidTotalDecimal
        {
            get
            {
                return _hidTotalDecimal;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _hidTotalDecimal = value;
            }
        }
        /// <summary>
        /// Decimal digits for tax amounts, used both when the offer table formats them and when
        /// BtnRebindTax rounds them.
        /// </summary>
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputHidden hidQtyRound
        {
            get
            {
                return _hidQtyRound;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _hidQtyRound = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputHidden hidtaxCalcBased
        {
            get
            {
                return _hidtaxCalcBased;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _hidtaxCalcBased = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputHidden hidCesPercent
        {
            get
            {
                return _hidCesPercent;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _hidCesPercent = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputHidden HidSupplierBasedItem
        {
            get
            {
                return _HidSupplierBasedItem;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _HidSupplierBasedItem = value;
            }
        }
        /// <summary>
        /// Key of the open receipt, copied from GrcSLNO; the batch loading, issue check, direct
        /// issue save and cancel all read it trimmed.
        /// </summary>
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputHidden hidGrnSlno
        {
            get
            {
                return _hidGrnSlno;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _hidGrnSlno = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputHidden hidGST
        {
            get
            {
                return _hidGST;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _hidGST = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputHidden hidcgsttin
        {
            get
            {
                return _hidcgsttin;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _hidcgsttin = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputHidden hidigstin
        {
            get
            {
                return _hidigstin;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _hidigstin = value;
            }
        }
        /// <summary>
        /// btnDelete gets no server handler here; Page_Load and checkTempGrnIssued only switch its
        /// Disabled state.
        /// </summary>
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete
        {
            get
            {
                return _btnDelete;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnDelete = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkGstInterState
        {
            get
            {
                return _chkGstInterState;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _chkGstInterState = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlGenericControl lblGstInterState
        {
            get
            {
                return _lblGstInterState;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblGstInterState = value;
            }
        }
        protected virtual global::System.Web.UI.HtmlControls.HtmlGenericControl DivGSTtaxDisplay
        {
            get
            {
                return _DivGSTtaxDisplay;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DivGSTtaxDisplay = value;
            }
        }
        /// <summary>
        /// The item repeater has no handlers attached here; each of its rows holds a nested
        /// repeater also named rptBatchdetails, reached through FindControl.
        /// </summary>
        protected virtual global::System.Web.UI.WebControls.Repeater rptGrnItems
        {
            get
            {
                return _rptGrnItems;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _rptGrnItems = value;
            }
        }
        /// <summary>
        /// Typed view of the request's profile, cast from Context.Profile; the cast throws if the
        /// profile is of another type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// Typed view of the running application object, cast from Context.ApplicationInstance to
        /// the global_asax class.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
    }
}
namespace ASP
{
    public partial class PharmacyStore_TemporaryGRN : System.Web.UI.Page
    {
        /// <summary>
        /// Runs on every request; the first-load block sets up settings and mode, while the GST
        /// visibility and autocomplete scripts after it run on postbacks as well.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The session check runs before any Session value below is read, such as StoreCounter
            // and UserId.
            _genFun.CheckSession();
            // Settings and the mode branch are set up once; on postbacks the hidden inputs and
            // ViewState carry them, and re-running this block would reset the dates and reload the
            // receipt over the user's edits.
            if (!this.Page.IsPostBack)
            {
                // The offer-item section starts hidden and is shown only by the edit and view
                // branches below.
                DivOfferItemSearch.Visible = false;
                // Both dates are written day first, with two-digit day and month and a four-digit
                // year, using the invariant culture so the separator stays a slash whatever the
                // server culture.
                txtDate.Value = System.DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                txtDated.Value = System.DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                // The number comes from the store counter in session; LoadTempGrnDefault replaces
                // it with the saved number when a receipt is opened.
                txtGrnNo.Value = new PharmacyStoreBLL().getGrnNo(Session["StoreCounter"]);
                DataTable dtInvhospital = new PharmacyStoreBLL().GetInventorySettingsForHospital();
                // When no hospital settings row exists, the rate and total rounding inputs are
                // left as the markup sets them.
                if ((dtInvhospital.Rows.Count > 0))
                {
                    // Rate rounding falls back to 3 decimals when the hospital setting is null;
                    // total rounding falls back to 2, as quantity rounding does below.
                    if (!Information.IsDBNull(dtInvhospital.Rows[0]["HON_INVENTORYDECIMAL"]))
                    {
                        hidRateRount.Value = Conversions.ToString(dtInvhospital.Rows[0]["HON_INVENTORYDECIMAL"]);

                    }
                    else
                    {
                        hidRateRount.Value = "3";
                    }
                    if (!Information.IsDBNull(dtInvhospital.Rows[0]["HON_DECIMAL"]))
                    {
                        hidTotalDecimal.Value = Conversions.ToString(dtInvhospital.Rows[0]["HON_DECIMAL"]);
                    }
                    else
                    {
                        hidTotalDecimal.Value = "2";
                    }

                }
                // Rights are applied before the mode branches, so the Disabled values those
                // branches later set on btnPrint and BtnConvert take precedence.
                LoadSpecificRights();
                DataTable dt = new PharmacyStoreBLL().GetStoreParams(Conversions.ToString(Session["StoreCounter"]));
                // The store parameter table is kept in ViewState so GetGRNbasedParameters can read
                // it without a second query.
                this.ViewState["params"] = dt;
                if ((dt.Rows.Count > 0))
                {
                    // This reads the hospital settings row, not the store parameters, even though
                    // it sits under the store-parameter row check; with no hospital row it falls back to 2.
                    if ((dtInvhospital.Rows.Count > 0) && !Information.IsDBNull(dtInvhospital.Rows[0]["HON_DECIMAL"]))
                    {
                        hidQtyRound.Value = Conversions.ToString(dtInvhospital.Rows[0]["HON_DECIMAL"]);
                    }
                    else
                    {
                        hidQtyRound.Value = "2";
                    }

                    // "M" makes BtnRebindTax base the tax on the MRP input; "P", given for any
                    // other PSN_PURCHTAXMRPWISE value, bases it on the purchase rate input.
                    if (Operators.ConditionalCompareObjectEqual(dt.Rows[0]["PSN_PURCHTAXMRPWISE"], "Y", false))
                    {
                        hidtaxCalcBased.Value = "M";
                    }
                    else
                    {
                        hidtaxCalcBased.Value = "P";
                    }

                    // The cess percent is copied as text, with no rounding or default applied
                    // here.
                    hidCesPercent.Value = Conversions.ToString(dt.Rows[0]["psc_cess"]);
                    // Both "Y" and "S" in psc_supp_item count as supplier-based items; any other
                    // value gives "N".
                    if (Conversions.ToBoolean(Operators.OrObject(Operators.CompareObjectEqual(dt.Rows[0]["psc_supp_item"], "Y", false),Operators.CompareObjectEqual(dt.Rows[0]["psc_supp_item"], "S", false))))
                    {
                        HidSupplierBasedItem.Value = "Y";
                    }
                    else
                    {
                        HidSupplierBasedItem.Value = "N";
                    }
                }
                // With no GrcSLNO there is no saved receipt to delete.
                if (Information.IsNothing(Request["GrcSLNO"]))
                {
                    btnDelete.Disabled = true;
                }
                // Edit mode needs both a GrcSLNO and Edit "Y". hidGrnSlno is set before
                // LoadTempGrnDefault and checkTempGrnIssued because the latter reads it, and the
                // issued check runs after the buttons are enabled, so a receipt already issued
                // ends with convert and delete disabled.
                if (!Information.IsNothing(Request["GrcSLNO"]) && Operators.CompareString(Request["Edit"], "Y", false) == 0)
                {
                    DivOfferItemSearch.Visible = true;
                    hidGrnSlno.Value = Request["GrcSLNO"];
                    btnDelete.Disabled = false;
                    btnNew.Disabled = false;
                    txtSupplierName.Focus();
                    LoadTempGrnDefault(hidGrnSlno.Value.Trim());
                    // In edit and view modes the inter-state checkbox shows the stored flag but
                    // cannot be changed.
                    chkGstInterState.Disabled = true;
                    checkTempGrnIssued();
                    _genFun.RunScript(this, "clickfirstrow();");
                }
                else if (!Information.IsNothing(Request["GrcSLNO"]) && Operators.CompareString(Request["Edit"], "V", false) == 0)
                {
                    DivOfferItemSearch.Visible = true;
                    hidGrnSlno.Value = Request["GrcSLNO"];
                    LoadTempGrnDefault(hidGrnSlno.Value.Trim());
                    loadBatchDetails();
                    btnPrint.Disabled = false;
                    btnDelete.Disabled = true;
                    btnNew.Disabled = true;
                    chkGstInterState.Disabled = true;
                    _genFun.RunScript(this, "$('#tblTempGrnItems').css('height', '78%');clickfirstrow();");

                }
                else
                {
                    InitializeRepeater();
                    InitializeBatchDetailsRepeater();
                    txtSupplierName.Focus();
                }
                // The offer table is built after the repeaters are bound because it reads the
                // offer checkboxes of the batch rows; for a blank receipt it shows the "No offer
                // item found" row.
                loadofferitem();
                // GetGRNbasedParameters must follow the ViewState store above, and it fills
                // hidGST, hidcgsttin and hidigstin before the GST block at the end of Page_Load
                // reads them.
                GetGRNbasedParameters();
                _genFun.RunScript(this, "SetdivBatchDetails();");
                LoadHospital();
                // The hospital list is bound before the central-store check decides whether the
                // user may change the selection.
                HospitalSettingsDto hospitalSettings = new SettingsBLL().GetHospitalSettings();
                // With no settings object the ViewState entry stays unset, Conversions.ToBoolean
                // of null gives false, and the hospital list is disabled.
                if (!Information.IsNothing(hospitalSettings))
                {
                    this.ViewState["CentralHospital"] = hospitalSettings.CentralStore;
                }

                // ViewState keeps the flag for later postbacks, though this first-load check is
                // its only reader here.
                if (Conversions.ToBoolean(this.ViewState["CentralHospital"]))
                {
                    ddlHospital.Enabled = true;

                }
                else
                {
                    ddlHospital.Enabled = false;
                }

            }

            // Operators.CompareString treats null as an empty string, so the second test is false
            // when Edit is absent; editmode is therefore assigned whenever an Edit value is
            // present, empty or not.
            if (!Information.IsNothing(Request["Edit"]) || !(Operators.CompareString(Request["Edit"], "", false) == 0))
            {
                editmode = Request["Edit"];
            }


            // With GST on, the inter-state checkbox and tax display appear only when a GSTIN is
            // set, and the checkbox is disabled when psc_igst is "N"; with GST on but a blank
            // GSTIN, visibility stays as it was. Any hidGST other than "Y" hides them and sends
            // DisableGSTfields.
            if (Operators.CompareString(hidGST.Value, "Y", false) == 0)
            {
                if (Strings.Len(Strings.Trim(hidcgsttin.Value)) > 0)
                {
                    if (Operators.CompareString(hidigstin.Value, "N", false) == 0)
                    {
                        chkGstInterState.Disabled = true;
                    }
                    chkGstInterState.Visible = true;
                    lblGstInterState.Visible = true;
                    // The client functions are registered on each request this branch runs,
                    // postbacks included, so the GST inputs are switched on again after a
                    // postback.
                    _genFun.RunScript(this, "EnableGSTfields();EnableIGSTfields();");
                    DivGSTtaxDisplay.Visible = true;
                }
            }
            else
            {
                chkGstInterState.Visible = false;
                lblGstInterState.Visible = false;
                DivGSTtaxDisplay.Visible = false;
                _genFun.RunScript(this, "DisableGSTfields();");
            }

            // Turns off browser autocomplete on every text input in each response, postbacks
            // included.
            _genFun.RunScript(this, " $('input[type=\"text\"]').attr('autocomplete', 'off'); ");
        }
        /// <summary>
        /// Builds the offer-item table as an HTML string and places it in DivContents; a batch row
        /// appears when its offer checkbox is ticked, numbered from 1 in item order and then batch
        /// order.
        /// </summary>
        private void loadofferitem()
        {
            int sno = 0;
            // Ten header cells; the empty-case row below spans the same ten columns.
            string s = "<table style='width:100%;' cellspacing='0' cellpadding='0' class='CommonTable'>";
            s = s + "<tr>";
            s = s + "<th style='font-weight:bold;'>" + "Sl#" + "</th>";
            s = s + "<th style='font-weight:bold;'>" + "Item Code" + "</th>";
            s = s + "<th style='font-weight:bold;white-space:normal'>" + "Item" + "</th>";
            s = s + "<th style='font-weight:bold;'>" + "Batch#" + "</th>";
            s = s + "<th style='font-weight:bold;'>" + "Exp Date" + "</th>";
            s = s + "<th  style='text-align:right;font-weight:bold;'>" + "Qty" + "</th>";
            s = s + "<th  style='text-align:right;font-weight:bold;'>" + "P.Rate" + "</th>";
            s = s + "<th  style='text-align:right;font-weight:bold;'>" + "Tax" + "</th>";
            s = s + "<th  style='text-align:right;font-weight:bold;'>" + "MRP" + "</th>";
            s = s + "<th  style='text-align:right;font-weight:bold;'>" + "Selling Rate" + "</th>";
            s = s + "</tr>";
            // The loop visits every item row. Each item row holds its own nested batch repeater.
            for (int loopitems = 0; loopitems < rptGrnItems.Items.Count; loopitems++)
            {
                // The nested repeater shares the ID rptBatchdetails with the popup repeater but is
                // looked up inside the item row, so this reads that item's own batches.
                Repeater Batch = (Repeater)rptGrnItems.Items[loopitems].FindControl("rptBatchdetails");
                foreach (RepeaterItem ite in Batch.Items)
                {
                    if (((CheckBox)ite.FindControl("chkofritemFooter")).Checked)
                    {
                        sno = sno + 1;
                        s = s + "<tr>";
                        s = s + "<td>" + Conversions.ToString(sno) + "</td>";
                        // Item code and name come from the parent item row and batch fields from
                        // the batch row; text values are HTML-encoded before being joined into the
                        // markup.
                        s = s + "<td>" + HttpUtility.HtmlEncode(((HtmlInputText)rptGrnItems.Items[loopitems].FindControl("txtItemCode")).Value.Trim()) + "</td>";
                        // The item name is shown in proper case, so "paracetamol tab" becomes
                        // "Paracetamol Tab".
                        s = s + "<td style='word-wrap:break-word;width:200px;white-space:normal;line-height:1.4'>" + HttpUtility.HtmlEncode(Strings.StrConv(((HtmlInputText)rptGrnItems.Items[loopitems].FindControl("txtItemName")).Value.Trim(), VbStrConv.ProperCase)) + "</td>";
                        s = s + "<td>" + HttpUtility.HtmlEncode(((HtmlInputText)ite.FindControl("txtBatch")).Value.Trim()) + "</td>";
                        s = s + "<td>" + HttpUtility.HtmlEncode(((HtmlInputText)ite.FindControl("txtExpDate")).Value.Trim()) + "</td>";
                        // The quantity column shows the free quantity input, not txtQty.
                        s = s + "<td style='text-align:right;'>" + HttpUtility.HtmlEncode(((HtmlInputText)ite.FindControl("txtFree")).Value.Trim()) + "</td>";
                        // Conversion.Val reads the leading number and yields 0 for text that does
                        // not start with one. FormatNumber uses the hidRateRount digits with no
                        // digit grouping, so 12.5 with 3 digits prints as 12.500 and 1234.5 as
                        // 1234.500.
                        s = s + "<td style='text-align:right;'>" + Strings.FormatNumber(Conversion.Val(((HtmlInputText)ite.FindControl("txtRate")).Value.Trim()), Conversions.ToInteger(hidRateRount.Value), Microsoft.VisualBasic.TriState.UseDefault, Microsoft.VisualBasic.TriState.UseDefault, Microsoft.VisualBasic.TriState.False) + "</td>";
                        // The tax amount is formatted with hidQtyRound digits, the same setting
                        // BtnRebindTax rounds to.
                        s = s + "<td style='text-align:right;'>" + Strings.FormatNumber(Conversion.Val(((HtmlInputText)ite.FindControl("txtTaxAmnt")).Value.Trim()), Conversions.ToInteger(hidQtyRound.Value), Microsoft.VisualBasic.TriState.UseDefault, Microsoft.VisualBasic.TriState.UseDefault, Microsoft.VisualBasic.TriState.False) + "</td>";
                        s = s + "<td style='text-align:right;'>" + Strings.FormatNumber(Conversion.Val(((HtmlInputText)ite.FindControl("txtorgMRP")).Value.Trim()), Conversions.ToInteger(hidRateRount.Value), Microsoft.VisualBasic.TriState.UseDefault, Microsoft.VisualBasic.TriState.UseDefault, Microsoft.VisualBasic.TriState.False) + "</td>";
                        s = s + "<td style='text-align:right;'>" + Strings.FormatNumber(Conversion.Val(((HtmlInputText)ite.FindControl("txtMRP")).Value.Trim()), Conversions.ToInteger(hidRateRount.Value), Microsoft.VisualBasic.TriState.UseDefault, Microsoft.VisualBasic.TriState.UseDefault, Microsoft.VisualBasic.TriState.False) + "</td>";
                        s = s + "</tr>";
                    }
                }
            }
            // With no ticked batch, the string is restarted, which drops the header row, and
            // becomes a one-row message table with another CSS class.
            if (sno == 0)
            {
                s = "<table style='width:100%;' class='RulledTable'>";
                s = s + "<tr><td colspan='10' style='text-align:center;'>No offer item found</td></tr>";
            }
            // The closing tag serves both the filled and the empty table.
            s = s + "</table>";
            // Replaces the section's whole content, so each rebuild discards the previous table.
            DivContents.InnerHtml = s;
        }
        /// <summary>
        /// The signed-in user's rights on this screen: print and convert stay disabled without them.
        /// </summary>
        private void LoadSpecificRights()
        {
            // Rights are looked up for the session user under the "TemporaryGRN" screen key.
            DataTable dt = new PharmacyStoreBLL().GetSpecificRights(Session["UserId"], "TemporaryGRN");
            // The row-count test comes first so Rows[0] is not read when the user has no rights
            // row; a missing row or any value other than "Y" disables the button.
            btnPrint.Disabled = dt.Rows.Count == 0 || Operators.ConditionalCompareObjectNotEqual(dt.Rows[0]["print_right"], "Y", false);
            BtnConvert.Disabled = dt.Rows.Count == 0 || Operators.ConditionalCompareObjectNotEqual(dt.Rows[0]["convert_right"], "Y", false);
        }
        /// <summary>
        /// Binding a null source clears the item repeater, so a blank receipt renders no item rows.
        /// </summary>
        private void InitializeRepeater()
        {
            rptGrnItems.DataSource = null;
            rptGrnItems.DataBind();
        }
        /// <summary>
        /// Binding a null source clears the popup batch repeater in the same way.
        /// </summary>
        private void InitializeBatchDetailsRepeater()
        {
            rptBatchdetails.DataSource = null;
            rptBatchdetails.DataBind();
        }
        /// <summary>
        /// The GST parameters come from the store parameter row that Page_Load keeps in ViewState.
        /// </summary>
        private void GetGRNbasedParameters()
        {
            // Reads the table Page_Load stored; only the first row is used, and with no rows the
            // three GST inputs are left unchanged.
            DataTable dt = (DataTable)this.ViewState["params"];
            if ((dt.Rows.Count > 0))
            {
                hidGST.Value = Conversions.ToString(dt.Rows[0]["psc_gst"]);
                hidcgsttin.Value = Conversions.ToString(dt.Rows[0]["psc_gstin"]);
                hidigstin.Value = Conversions.ToString(dt.Rows[0]["psc_igst"]);
            }
        }
        private void LoadHospital()
        {
            // The selected value of this list is the hospital key passed to the store and outlet
            // lookups and to the direct issue save.
            ddlHospital.DataSource = new PharmacyStoreBLL().GetHospitals();
            ddlHospital.DataBind();
        }
        /// <summary>
        /// Fills the header of a saved receipt and binds its items, each with its own batches.
        /// </summary>
        private void LoadTempGrnDefault(string GrnSlno)
        {
            PharmacyStoreBLL bll = new PharmacyStoreBLL();
            DataTable dt = bll.GetTempGrn(GrnSlno);
            // Header fields are filled only if the receipt row exists; otherwise the values set
            // earlier in Page_Load remain.
            if ((dt.Rows.Count > 0))
            {
                txtGrnNo.Value = Conversions.ToString(dt.Rows[0]["grn_no"]);
                txtDate.Value = Conversions.ToString(dt.Rows[0]["grn_date"]);
                txtDated.Value = Conversions.ToString(dt.Rows[0]["dated"]);
                txtSupplierName.Value = Conversions.ToString(dt.Rows[0]["supplier"]);
                // The inter-state box is ticked for "Y" and cleared for anything else.
                chkGstInterState.Checked = Operators.ConditionalCompareObjectEqual(dt.Rows[0]["interstate"], "Y", false);
            }
            DataTable dtItems = bll.GetTempGrnItems(GrnSlno);
            DataTable dtBatch = bll.GetTempGrnBatches(GrnSlno);
            rptGrnItems.DataSource = dtItems;
            // The items bind first so their nested batch repeaters exist before the loop fills
            // them.
            rptGrnItems.DataBind();
            foreach (RepeaterItem item in rptGrnItems.Items)
            {
                Repeater Batch = (Repeater)item.FindControl("rptBatchdetails");
                // Batches are filtered per item from one table fetched once. The repeater item
                // index matches the row index because the repeater was bound straight to dtItems,
                // so an item at index 1 whose tgi_id is 42 gets the filter "tgi_id = 42".
                Batch.DataSource = new DataView(dtBatch, "tgi_id = " + Conversions.ToString(dtItems.Rows[item.ItemIndex]["tgi_id"]), "", DataViewRowState.CurrentRows);
                // An item with no batches gets an empty view and renders no batch rows.
                Batch.DataBind();
            }
        }
        /// <summary>
        /// A receipt whose direct store issue is saved can no longer be converted or deleted.
        /// </summary>
        private void checkTempGrnIssued()
        {
            // Any issue row for this receipt counts as issued; convert and delete stay disabled
            // for this response and the user is alerted.
            if (new PharmacyStoreBLL().GetDirectStoreIssue(hidGrnSlno.Value.Trim()).Rows.Count > 0)
            {
                BtnConvert.Disabled = true;
                btnDelete.Disabled = true;
                _genFun.RunScript(this, "alert('This temporary GRN has been issued');");
            }
        }
        private void loadBatchDetails()
        {
            // Feeds the popup repeater, not the nested ones, with the receipt's batches.
            rptBatchdetails.DataSource = new PharmacyStoreBLL().GetTempGrnBatches(hidGrnSlno.Value.Trim());
            rptBatchdetails.DataBind();
        }
        /// <summary>
        /// The batch popup's rows as posted, one column for each input of the row.
        /// </summary>
        private DataTable GetPostedBatchDetails()
        {
            // The nine text columns are named after the input IDs without their "txt" prefix, so
            // column "Batch" reads txtBatch and "orgMRP" reads txtorgMRP.
            DataTable dt = new DataTable();
            foreach (string col in new string[] { "Batch", "ExpDate", "Qty", "Free", "Rate", "TaxPer", "TaxAmnt", "orgMRP", "MRP" })
            {
                dt.Columns.Add(col);
            }
            // The offer column comes last and lies outside the 0 to 8 loop; its default "N"
            // reaches each new row, including the blank one btnAddBatchDetails adds. A new input
            // column must go before it and raise the loop bound.
            dt.Columns.Add("offer").DefaultValue = "N";
            foreach (RepeaterItem ite in rptBatchdetails.Items)
            {
                DataRow dr = dt.NewRow();
                // Values are kept as posted text; no number or date parsing happens here.
                for (int col = 0; col <= 8; col++)
                {
                    // The row template must contain an input for each of the nine names, or the
                    // cast and Value access fail.
                    dr[col] = ((HtmlInputText)ite.FindControl("txt" + dt.Columns[col].ColumnName)).Value;
                }
                if (((CheckBox)ite.FindControl("chkofritemFooter")).Checked)
                {
                    // Ticked rows get "Y"; unticked rows keep the "N" default.
                    dr["offer"] = "Y";
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }
        /// <summary>
        /// Rebinds the popup repeater, then registers the SetdivBatchDetails client script, as
        /// Page_Load does on first load.
        /// </summary>
        private void BindBatchDetails(DataTable dt)
        {
            rptBatchdetails.DataSource = dt;
            rptBatchdetails.DataBind();
            _genFun.RunScript(this, "SetdivBatchDetails();");
        }
        /// <summary>
        /// Shows the direct-issue panel through its inline style and calls
        /// ddltype_SelectedIndexChanged so the store or outlet row matches the type already
        /// selected; the save handler branches on that visibility.
        /// </summary>
        protected void BtnConvert_ServerClick(object sender, System.EventArgs e)
        {
            DivDIrectIssue.Attributes["style"] = "display:block";
            ddltype_SelectedIndexChanged(sender, e);
        }
        /// <summary>
        /// Redirecting to the path alone drops the query string, so the next load runs in new mode
        /// with a fresh number.
        /// </summary>
        protected void btnNew_ServerClick(object sender, System.EventArgs e)
        {
            Response.Redirect(Request.Path);
        }
        /// <summary>
        /// Hides the batch popup on the client; no batch data is saved or cleared.
        /// </summary>
        protected void btnBatchClose_Click(object sender, ImageClickEventArgs e)
        {
            _genFun.RunScript(this, "$('#divBatchDetails').hide();");
        }
        /// <summary>
        /// Rebuilds the rows from the posted inputs so edits in the other rows survive, then
        /// removes the row that raised the command. With three rows and a command from the second
        /// (index 1), the first and third remain and rebind as indexes 0 and 1. The command name is
        /// not checked.
        /// </summary>
        protected void rptBatchdetails_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            DataTable dt = GetPostedBatchDetails();
            // RemoveAt uses the repeater index, which equals the table row index because
            // GetPostedBatchDetails adds rows in repeater order.
            dt.Rows.RemoveAt(e.Item.ItemIndex);
            BindBatchDetails(dt);
        }
        /// <summary>
        /// Ticks the offer checkbox of a batch row whose offer flag is set; the nested batch
        /// repeaters of the item rows use this handler too.
        /// </summary>
        protected void rptBatchdetails_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            ((CheckBox)e.Item.FindControl("chkofritemFooter")).Checked = Operators.ConditionalCompareObjectEqual(DataBinder.Eval(e.Item.DataItem, "offer"), "Y", false);
        }
        /// <summary>
        /// Appends one blank row after the posted rows; its offer value is "N" from the column
        /// default and its other columns hold no value.
        /// </summary>
        protected void btnAddBatchDetails_ServerClick(object sender, System.EventArgs e)
        {
            DataTable dt = GetPostedBatchDetails();
            dt.Rows.Add(dt.NewRow());
            BindBatchDetails(dt);
        }
        /// <summary>
        /// Hides the direct-issue panel without saving.
        /// </summary>
        protected void BtnDirectStoreIssueClose_Click(object sender, ImageClickEventArgs e)
        {
            DivDIrectIssue.Attributes["style"] = "display:none";
        }
        /// <summary>
        /// Type "S" shows the store row and any other value shows the outlet row, so exactly one of
        /// the two is visible; the comparison is case-sensitive.
        /// </summary>
        protected void ddltype_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            trStore.Visible = Operators.CompareString(ddltype.SelectedValue, "S", false) == 0;
            troutlet.Visible = !trStore.Visible;
        }
        /// <summary>
        /// Finds the typed store or outlet among the chosen hospital's, then saves the direct store
        /// issue of the open receipt; a name that is not found is only alerted.
        /// </summary>
        protected void BtsSaveDirectStoreIssue_ServerClick(object sender, System.EventArgs e)
        {
            PharmacyStoreBLL bll = new PharmacyStoreBLL();
            DataTable dt;
            // The lookup uses the hospital chosen in ddlHospital and the trimmed name typed into
            // the visible row.
            if (trStore.Visible)
            {
                // Store and outlet use different lookups; both results need a "code" column, and
                // outlets also need "ou_type".
                dt = bll.GetStore(ddlHospital.SelectedValue, txtStore.Value.Trim());
            }
            else
            {
                dt = bll.GetOutlet(ddlHospital.SelectedValue, txtOutLet.Value.Trim());
            }
            if (dt.Rows.Count == 0)
            {
                // The alert names the type through the selected item's display text.
                _genFun.RunScript(this, "alert('Enter a valid " + ddltype.SelectedItem.Text + "');");
                return;
            }
            // The matched code, and for outlets its ou_type, is written to the hidden inputs of
            // the visible row.
            if (trStore.Visible)
            {
                hidStore.Value = Conversions.ToString(dt.Rows[0]["code"]);
            }
            else
            {
                hidOuCode.Value = Conversions.ToString(dt.Rows[0]["code"]);
                hidOucType.Value = Conversions.ToString(dt.Rows[0]["ou_type"]);
            }
            // The save takes the code of the first matching row straight from the lookup, not from
            // the hidden input, together with the type value and the trimmed issued-by and
            // received-by names.
            bll.SaveDirectStoreIssue(hidGrnSlno.Value.Trim(), ddlHospital.SelectedValue, ddltype.SelectedValue, Conversions.ToString(dt.Rows[0]["code"]), txtIssuedBy.Value.Trim(), txtReceivedBy.Value.Trim());
            // The panel closes, and the issued check then disables convert and delete and alerts
            // the user.
            DivDIrectIssue.Attributes["style"] = "display:none";
            checkTempGrnIssued();
        }
        /// <summary>
        /// Closes the panel the same way as the image close button.
        /// </summary>
        protected void BtnClose_ServerClick(object sender, System.EventArgs e)
        {
            DivDIrectIssue.Attributes["style"] = "display:none";
        }
        /// <summary>
        /// Cancels the open receipt with the typed reason.
        /// </summary>
        protected void btnOkCancel_ServerClick(object sender, System.EventArgs e)
        {
            // A blank or whitespace-only reason stops here and reopens the reason box with an
            // alert; nothing is sent.
            if (Strings.Len(Strings.Trim(txtCancelReason.Value)) == 0)
            {
                _genFun.RunScript(this, "alert('Enter the reason for cancelling');$('#divCancelReason').show();");
                return;
            }
            // The cancel records the trimmed reason and the session user.
            new PharmacyStoreBLL().CancelTempGrn(hidGrnSlno.Value.Trim(), txtCancelReason.Value.Trim(), Session["UserId"]);
            // The redirect ends this response and reopens the page in new mode.
            Response.Redirect(Request.Path);
        }
        /// <summary>
        /// Recomputes the tax amount of every batch row of every item row from the MRP ("M") or
        /// the purchase rate, then rebuilds the offer list with the new amounts.
        /// </summary>
        protected void BtnRebindTax_ServerClick(object sender, System.EventArgs e)
        {
            // Defaults to the purchase rate input; only "M" in hidtaxCalcBased switches to the MRP
            // input.
            string baseInput = "txtRate";
            if (Operators.CompareString(hidtaxCalcBased.Value, "M", false) == 0)
            {
                baseInput = "txtMRP";
            }
            foreach (RepeaterItem item in rptGrnItems.Items)
            {
                foreach (RepeaterItem ite in ((Repeater)item.FindControl("rptBatchdetails")).Items)
                {
                    // The amount is base times txtQty times the tax percent over 100, rounded to
                    // hidQtyRound digits. With rate 9.99, quantity 3 and 12 percent, 29.97 × 12 /
                    // 100 = 3.5964, stored as "3.6" with 2 digits. Empty or non-numeric inputs
                    // count as 0. Only the nested batch rows of the item repeater are updated, not
                    // the popup repeater.
                    double amount = Conversion.Val(((HtmlInputText)ite.FindControl(baseInput)).Value.Trim()) * Conversion.Val(((HtmlInputText)ite.FindControl("txtQty")).Value.Trim()) * Conversion.Val(((HtmlInputText)ite.FindControl("txtTaxPer")).Value.Trim()) / 100;
                    ((HtmlInputText)ite.FindControl("txtTaxAmnt")).Value = Conversions.ToString(Math.Round(amount, Conversions.ToInteger(hidQtyRound.Value)));
                }
            }
            // The offer table is rebuilt from the updated inputs, so its Tax column shows the new
            // amounts.
            loadofferitem();
        }
    }
}
