/*
 * View settings for the verification tab, registered under the calibration settings type and
 * linked to at most one tab at a time through PhysicalView. FastRead and FastWrite each take a
 * lock on Key and wrap the body between the serialization helpers' pre and post steps, passing a
 * type id of 0 and version 1. The body itself writes nothing and reads nothing, so what goes to
 * the stream is whatever the helpers produce. ConnectView and DisconnectView set and clear the tab
 * link.
 */
using System;
using CalroVex.Utils;
using CalroVex.CommonComponents.General.FastSerialization;
using System.IO;
using TA.Ranger.Utils;
using System.Windows.Forms;
using CalroVex.ThermalCommon;
using CalroVex.ThermalCommon.Calibrations;


namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
    public class VerificationViewSettings : AppViewSettingsBase
    {
        #region Constructors
        public VerificationViewSettings()
            : base(ViewSettingsType.Calibration)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Fast read
        /// </summary>
        /// <param name="reader">reader</param>
        /// <param name="log">log</param>
        /// <returns>true if the content was read</returns>
        public override bool FastRead(BinaryReader reader, IFastSerializationLog log, Object o)
        {
            // Locking on Key keeps a read and a write of the same settings object from
            // interleaving.
            lock (this.Key)
            {
                FastSerializationReadHelper2 readHelper =
                    new FastSerializationReadHelper2(this.ObjectTypeId,
                                                    this.Version,
                                                    reader,
                                                    log,
                                                    this);

                byte thisVersion;
                int thisByteCount;

                // PreRead yields the stored version and byte count; when it returns false, neither
                // the content read nor PostRead runs and false is returned.
                bool ret = readHelper.PreRead(out thisVersion, out thisByteCount);

                if (ret)
                {
                    // The stored version and byte count are passed on for the content reader; its
                    // return value is not used.
                    this.FastReadContent(reader, log, thisVersion, thisByteCount, o);
                    readHelper.PostRead();
                }

                return ret;
            }
        }



        /// <summary>
        /// Fast write
        /// </summary>
        /// <param name="writer">writer</param>
        public override void FastWrite(BinaryWriter writer, Object o)
        {
            lock (this.Key)
            {
                FastSerializationWriteHelper2 writeHelper =
                    new FastSerializationWriteHelper2(this.ObjectTypeId,
                                                    this.Version,
                                                    writer);
                // PreWrite and PostWrite bracket the content, so both must be called around
                // FastWriteContent in this order.
                writeHelper.PreWrite();
                this.FastWriteContent(writer, o);
                writeHelper.PostWrite();
            }
        }

        /// <summary>
        /// Fast read
        /// </summary>
        /// <param name="reader">reader</param>
        /// <param name="log">log</param>
        private bool FastReadContent(BinaryReader reader, IFastSerializationLog log, byte thisVersion, int thisByteCount,
            Object o)
        {
            return true;
        }

        /// <summary>
        /// Fast write
        /// </summary>
        /// <param name="writer">writer</param>
        private void FastWriteContent(BinaryWriter writer, Object o)
        {
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Object type id
        /// </summary>
        private short ObjectTypeId
        {
            // Both FastRead and FastWrite hand this id and Version to their helpers.
            get { return 0; }
        }

        /// <summary>
        /// Version
        /// </summary>
        private byte Version
        {
            // Release version 1
            get { return 1; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Called from the VerificationTab constructor; DisconnectView clears the same link when
        /// the tab is disposed.
        /// </summary>
        public void ConnectView(IAppView tab)
        {
            this.PhysicalView = tab;
        }

        public void DisconnectView()
        {
            this.PhysicalView = null;
        }

        #endregion
    }
}
