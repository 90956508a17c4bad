/*
 * Represents results from the Seiko DSC instrument as a ResultsFile. Construction loads the
 * thermal variable definitions and sets the instrument type. The default sample is a
 * SampleThermal, and calculations use a ResultsMatrixCalculatorThermal. Binary serialization wraps
 * the base class content in a header that carries this class's own type id and version. Sample
 * loading accepts one sample type id and reads it into a fresh SampleThermal. Most overrides run
 * under the Key lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.ThermalCommon;
using CalroVex.ThermalGeneral;
using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGDSC
{
    internal class ResultsFileDSCSeiko : ResultsFile
    {
        /// <summary>
        /// Variable definitions are loaded before the instrument type is set; no sample is created
        /// here, so callers such as the loader call CreateDefaultSample themselves.
        /// </summary>
        public ResultsFileDSCSeiko()
        {
            ThermalVariablesLoader.Instance.EnsureLoaded();
            CreateDefault();
        }

        public override InstrumentRange InstrumentRange => InstrumentRange.Micro;

        public void CreateDefault()
        {
            lock (Key)
            {
                this.InstrumentType = InstrumentType.DSCSeiko;
            }
        }

        public override void CreateDefaultSample()
        {
            lock (Key)
            {
                this.Sample = this.GetDefaultSample();
            }
        }

        public override Sample GetDefaultSample()
        {
            return new SampleThermal();
        }

        /// <summary>
        /// The base reset runs first and CreateDefault second, so the instrument type ends as
        /// DSCSeiko whatever the base sets; locking Key again inside CreateDefault is allowed
        /// because C# locks are reentrant for the same thread.
        /// </summary>
        public override void SetDefaults()
        {
            lock (Key)
            {
                base.SetDefaults();
                this.CreateDefault();
            }
        }

        /// <summary>
        /// Returns true for every zone once CheckParameter.ForNull has checked the argument.
        /// </summary>
        public override bool ShouldAddView(ResultsZone zone)
        {
            lock (Key)
            {
                CheckParameter.ForNull(zone, null);
                return true;
            }
        }

        /// <summary>
        /// Gives the thermal sample's parameter pairs, or null when the sample is not a
        /// SampleThermal.
        /// </summary>
        public override List<string[]> GetListOfParameters(IAppDoc doc)
        {
            return this.Sample is SampleThermal ? (this.Sample as SampleThermal).QSParametersAsPairs : null;
        }

        public override ResultsMatrixCalculator CreateCalculator(ResultsMatrix matrix)
        {
            lock (Key)
            {
                CheckParameter.ForNull(matrix, null);
                return new ResultsMatrixCalculatorThermal(matrix);
            }
        }

        public override bool FastRead(BinaryReader reader, IFastSerializationLog log, object o)
        {
            lock (Key)
            {
                // The helper gets this class's type id and version; PreRead hands back the stored
                // version and byte count, which go on to FastReadContent.
                FastSerializationReadHelper2 helper = new FastSerializationReadHelper2(this.ObjectTypeId, this.Version, reader, log, this);
                byte thisVersion;
                int thisByteCount;
                bool ok = helper.PreRead(out thisVersion, out thisByteCount);
                if (ok)
                {
                    // Content is read only after a valid header, and PostRead runs only then, so a
                    // failed header leaves the position where PreRead left it. A failed content
                    // read makes the result false.
                    ok = this.FastReadContent(reader, log, thisVersion, thisByteCount, o);
                    helper.PostRead();
                }

                return ok;
            }
        }

        /// <summary>
        /// Writes the layout FastRead expects: the helper header, then the base content, then
        /// PostWrite closes the block.
        /// </summary>
        public override void FastWrite(BinaryWriter writer, object o)
        {
            lock (Key)
            {
                FastSerializationWriteHelper2 helper = new FastSerializationWriteHelper2(this.ObjectTypeId, this.Version, writer);
                helper.PreWrite();
                this.FastWriteContent(writer, o);
                helper.PostWrite();
            }
        }

        /// <summary>
        /// The content is exactly what base.FastWrite writes, read back through base.FastRead.
        /// </summary>
        private bool FastReadContent(BinaryReader reader, IFastSerializationLog log, byte thisVersion, int thisByteCount, object o)
        {
            return base.FastRead(reader, log, o);
        }

        private void FastWriteContent(BinaryWriter writer, object o)
        {
            base.FastWrite(writer, o);
        }
            
        /// <summary>
        /// The same id and version go to both helpers, so reads and writes agree on the header.
        /// </summary>
        private short ObjectTypeId => 12552;

        private byte Version => 1;

        /// <summary>
        /// Any sample type id other than 12368 throws ArgumentOutOfRangeException; otherwise the
        /// sample is read into a new SampleThermal from GetDefaultSample.
        /// </summary>
        protected override Sample LoadSample(short objectTypeId, BinaryReader reader, IFastSerializationLog log, object o)
        {
            if (objectTypeId != 12368)
            {
                throw new ArgumentOutOfRangeException("objectTypeId", objectTypeId, "Invalid Sample ID");
            }

            Sample sample = this.GetDefaultSample();
            sample.FastRead(reader, log, o);
            return sample;
        }

        /// <summary>
        /// The copy starts from the constructor's defaults and instrument type, then CopyFrom fills
        /// it from this instance while the lock is held.
        /// </summary>
        public override object Clone()
        {
            lock (Key)
            {
                ResultsFile rf = new ResultsFileDSCSeiko();
                rf.CopyFrom(this);
                return rf;
            }
        }
    }
}
