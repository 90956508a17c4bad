// Stand-in for the host program's fast binary serialization (CalroVex.CommonComponents.General.FastSerialization):
// the log and the helpers that frame an object's content with its type id, version and byte count.
using System;
using System.Collections.Generic;
using System.IO;

namespace CalroVex.CommonComponents.General.FastSerialization
{
    public enum FastSerializationLogEventType { Information, Warning, Error }

    public interface IFastSerializationLog
    {
        void Add(string message, FastSerializationLogEventType type, object source);
    }

    /// <summary>A log that keeps its entries in memory.</summary>
    public class FastSerializationLog : IFastSerializationLog
    {
        public List<string> Entries { get; } = new List<string>();

        public void Add(string message, FastSerializationLogEventType type, object source)
        {
            Entries.Add(type + ": " + message);
        }
    }

    /// <summary>Reads the header written by <see cref="FastSerializationWriteHelper2"/>.</summary>
    public class FastSerializationReadHelper2
    {
        private readonly short objectTypeId;
        private readonly BinaryReader reader;
        private readonly IFastSerializationLog log;
        private readonly object owner;
        private long start;
        private int byteCount;

        public FastSerializationReadHelper2(short objectTypeId, byte version, BinaryReader reader, IFastSerializationLog log, object owner)
        {
            this.objectTypeId = objectTypeId;
            this.reader = reader;
            this.log = log;
            this.owner = owner;
        }

        public bool PreRead(out byte version, out int count)
        {
            long header = reader.BaseStream.Position;
            short id = reader.ReadInt16();
            version = reader.ReadByte();
            count = byteCount = reader.ReadInt32();
            start = reader.BaseStream.Position;
            if (id != objectTypeId)
            {
                log?.Add(string.Format("Object type {0} expected, {1} found", objectTypeId, id), FastSerializationLogEventType.Error, owner);
                reader.BaseStream.Position = header;
                return false;
            }
            return true;
        }

        public void PostRead()
        {
            reader.BaseStream.Position = start + byteCount;
        }
    }

    /// <summary>Writes an object's type id, version and content byte count around its content.</summary>
    public class FastSerializationWriteHelper2
    {
        private readonly short objectTypeId;
        private readonly byte version;
        private readonly BinaryWriter writer;
        private long countPosition;

        public FastSerializationWriteHelper2(short objectTypeId, byte version, BinaryWriter writer)
        {
            this.objectTypeId = objectTypeId;
            this.version = version;
            this.writer = writer;
        }

        public void PreWrite()
        {
            writer.Write(objectTypeId);
            writer.Write(version);
            countPosition = writer.BaseStream.Position;
            writer.Write(0);
        }

        public void PostWrite()
        {
            long end = writer.BaseStream.Position;
            writer.BaseStream.Position = countPosition;
            writer.Write((int)(end - countPosition - 4));
            writer.BaseStream.Position = end;
        }
    }
}
