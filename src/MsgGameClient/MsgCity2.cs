/*
 * Encodes and decodes task messages in the Protocol Buffers wire format. sMsgTask holds three
 * int32 values: CfgId, CurValue and Status. It is the element type of the Tasks list in both
 * MsgTaskChapterRes and MsgTaskChapterSyn, which also carry their own CfgId and Status. The
 * chapter messages write their two scalars first, then each task as a length-delimited record
 * under tag 26, and read tasks back through sMsgTask.Parser. Both chapter classes share one
 * layout, so bytes written by one parse as the other.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using scg = global::System.Collections.Generic;
namespace MsgGameClient {

  /// <summary>
  /// Task record nested inside the chapter messages. Zero fields are omitted, so a task whose three
  /// fields are all 0 encodes as a body of length 0 inside its parent.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class sMsgTask : pb::IMessage {
    private static readonly pb::MessageParser<sMsgTask> _parser = new pb::MessageParser<sMsgTask>(() => new sMsgTask());
    public const int CfgIdFieldNumber = 1;
    private int cfgId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CfgId {
      get { return cfgId_; }
      set {
        cfgId_ = value;
      }
    }

    public const int CurValueFieldNumber = 2;
    private int curValue_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CurValue {
      get { return curValue_; }
      set {
        curValue_ = value;
      }
    }

    /// <summary>
    /// Field 3 as a varint gives tag 24 = (3 &lt;&lt; 3) | 0, which WriteTo and MergeFrom use for
    /// Status.
    /// </summary>
    public const int StatusFieldNumber = 3;
    private int status_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<sMsgTask> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (CfgId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(CfgId);
      }
      if (CurValue != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(CurValue);
      }
      // A Status of 0 is never sent and reads back as 0, the same as an absent field.
      if (Status != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Status);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (CfgId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CfgId);
      }
      if (CurValue != 0) {
        // Worked size: CfgId 1 costs 1 + 1 = 2, CurValue 300 needs a 2-byte varint for 1 + 2 = 3,
        // and Status 0 adds nothing, for a total of 5.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurValue);
      }
      if (Status != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Status);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop stops when ReadTag returns 0 at the end of this task's bytes, which the parent's
      // length prefix limits.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            CfgId = input.ReadInt32();
            break;
          }
          case 16: {
            CurValue = input.ReadInt32();
            break;
          }
          case 24: {
            Status = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Reply carrying its own CfgId and Status plus a list of tasks. The scalars use fields 1 and 2,
  /// and Tasks uses field 3.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class MsgTaskChapterRes : pb::IMessage {
    private static readonly pb::MessageParser<MsgTaskChapterRes> _parser = new pb::MessageParser<MsgTaskChapterRes>(() => new MsgTaskChapterRes());
    public const int CfgIdFieldNumber = 1;
    private int cfgId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CfgId {
      get { return cfgId_; }
      set {
        cfgId_ = value;
      }
    }

    public const int StatusFieldNumber = 2;
    private int status_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }

    public const int TasksFieldNumber = 3;
    /// <summary>
    /// Tag 26 = (3 &lt;&lt; 3) | 2. Each task is a nested message, so the codec puts its length
    /// before its body.
    /// </summary>
    private static readonly pb::FieldCodec<global::MsgGameClient.sMsgTask> _repeated_tasks_codec
        = pb::FieldCodec.ForMessage(26, global::MsgGameClient.sMsgTask.Parser);
    private readonly pbc::RepeatedField<global::MsgGameClient.sMsgTask> tasks_ = new pbc::RepeatedField<global::MsgGameClient.sMsgTask>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::MsgGameClient.sMsgTask> Tasks {
      get { return tasks_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MsgTaskChapterRes> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (CfgId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(CfgId);
      }
      if (Status != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Status);
      }
      // Tasks are written after the two scalars, in list order, and an empty list adds nothing.
      tasks_.WriteTo(output, _repeated_tasks_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (CfgId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CfgId);
      }
      if (Status != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Status);
      }
      // Each task costs one tag byte, its length varint and its body. The 5-byte task traced in
      // sMsgTask's CalculateSize therefore adds 1 + 1 + 5 = 7.
      size += tasks_.CalculateSize(_repeated_tasks_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            CfgId = input.ReadInt32();
            break;
          }
          case 16: {
            Status = input.ReadInt32();
            break;
          }
          case 26: {
            // Each tag-26 record appends one task, so tasks from repeated merges accumulate rather
            // than replace each other.
            tasks_.AddEntriesFrom(input, _repeated_tasks_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>更新一条</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class MsgTaskChapterSyn : pb::IMessage {
    /// <summary>
    /// Uses the same field numbers and tags as MsgTaskChapterRes: 8 for CfgId, 16 for Status and 26
    /// for each task.
    /// </summary>
    private static readonly pb::MessageParser<MsgTaskChapterSyn> _parser = new pb::MessageParser<MsgTaskChapterSyn>(() => new MsgTaskChapterSyn());
    public const int CfgIdFieldNumber = 1;
    private int cfgId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CfgId {
      get { return cfgId_; }
      set {
        cfgId_ = value;
      }
    }

    public const int StatusFieldNumber = 2;
    private int status_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }

    public const int TasksFieldNumber = 3;
    private static readonly pb::FieldCodec<global::MsgGameClient.sMsgTask> _repeated_tasks_codec
        = pb::FieldCodec.ForMessage(26, global::MsgGameClient.sMsgTask.Parser);
    private readonly pbc::RepeatedField<global::MsgGameClient.sMsgTask> tasks_ = new pbc::RepeatedField<global::MsgGameClient.sMsgTask>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::MsgGameClient.sMsgTask> Tasks {
      get { return tasks_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MsgTaskChapterSyn> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (CfgId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(CfgId);
      }
      if (Status != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Status);
      }
      // Tasks follow CfgId and Status in list order. With an empty list, only the non-zero scalars
      // are written.
      tasks_.WriteTo(output, _repeated_tasks_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (CfgId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CfgId);
      }
      if (Status != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Status);
      }
      // Mirrors WriteTo. Each task adds its tag byte, its length varint and its body size.
      size += tasks_.CalculateSize(_repeated_tasks_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            CfgId = input.ReadInt32();
            break;
          }
          case 16: {
            Status = input.ReadInt32();
            break;
          }
          case 26: {
            // Appends each decoded task. A repeated CfgId or Status tag instead overwrites the
            // earlier value.
            tasks_.AddEntriesFrom(input, _repeated_tasks_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
