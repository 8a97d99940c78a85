using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
namespace A{[System.ComponentModel.DesignerCategoryAttribute("Code")]
public class BTI:YTI
{long targetSize;
public BTI(int I,LMH Z,LMH AB,KTI BB)
:base(I,Z,AB,BB)
{
hm=(YQK)32;
}
/// <summary>
/// Each source item becomes an entry numbered upward from hc+1, and its SC is added to hn, which BB
/// reports. Example: hc=4 and three items give entries 5, 6 and 7.
/// </summary>
protected override void I()
{
((WTI)this).Text=AWM.I(KVI.I(11816),KVI.I(6726));this.Total=((hi.PB==null)?0:((ICollection)hi.PB.KL).Count);
int index=hc+1;
if(hi.PB!=null){
foreach(XNH item in (IEnumerable)hi.PB.KL)
{AUI entry=new AUI(this,index,string.Concat(((WIH)item).GC,'.',((XIH)item).LC),hc,item);
hn+=((WIH)item).SC;
this.RunList.Add((PTI)entry);index++;}
}
}
/// <summary>
/// Returns false only when cancelled before starting. A cancel during the copy still returns true,
/// and the state then decides the outcome.
/// </summary>
public override bool AB()
{
if(hk.EB){
return false;}

PrepareTarget();
TransferItems();
return true;
}
public override void Z()
{
((WTI)this).State=XTI.Z;
YMH targetSet=IXI.I(hj.PB);
ZMH mode;
if(targetSet!=null){
mode=(ZMH)1;
if(hk.FB){
mode=(ZMH)3;}

hl=targetSet.CB(mode,(BKK)null,VVI.I);
if(hl!=null){
((ZALRELIN.Device.IAsyncTaskEvents)hl).StepChanged+=new QNK(this.ExceptionHandle);
hl.FE();
hl=UVI.I;}
}
targetSize=0;
VNH target=hj.PB;
// The target list is loaded unless SyncState is 2, so the size sum below sees its items.
if(((QJK)target).SyncState!=(RJK)2){
FUI.I(KVI.I(11849));
hl=((QJK)target).KB((BKK)null,VVI.I);
hl.FE();
hl=UVI.I;
}
// targetSize is summed only when hk.FB is set; otherwise CB reports 0.
if(hk.FB){
foreach(XNH item in (IEnumerable)target.KL){
targetSize+=((WIH)item).SC;}
}
((WTI)this).State=XTI.AB;
}
private void PrepareTarget()
{
FUI.I(KVI.I(11918));
if(hk.EB){
return ;}
YMH targetSet=IXI.I(hj.PB);
if(targetSet!=null){
ZMH mode;
if(hk.FB){
mode=(ZMH)3;}
else{
mode=(ZMH)1;}

hl=targetSet.BB(mode,(BKK)null,VVI.I);
if(hl!=null){
hl.FE();}

hl=UVI.I;}
((WTI)this).State=XTI.AB;
}
private void TransferItems()
{
((WTI)this).State=XTI.BB;
VNH target=hj.PB;
bool fastSync=((int)((UJK)target).OB&4)==4;
XJK batch=OYI.I;
if(fastSync){
batch=PYI.I(target);
fastSync=!((object)batch==(object)OYI.I);}

bool batching=false;
int batchSize=50;
if(fastSync){
batchSize=batch.ZM;
batching=batch.AN();
}
int pending=0;
try{
foreach(AUI item in (IEnumerable<PTI>)this.RunList){
if(hk.EB){
return ;}

hp=item;
((PTI)item).RegisterError=batching;
((PTI)item).State=QTI.AB;
ZIH source=QYI.I(((PTI)item).Handle);
ZIH created=CreateTargetItem(source,batching);
if(created!=null){
CopyRecordLinks(source,created,batching);pending++;}

// Progress advances per item only outside batching.
if(!batching&&created!=null){
this.SetProgress(1,true);}

if(hk.EB){
return ;}

// Flushes after every batchSize pending items, then rereads AN(), so batching can stop partway
// through the run.
if(batching&&pending>=batchSize){
hl=batch.DN((BKK)null,VVI.I);
hl.FE();
hl=UVI.I;
pending=0;batching=batch.AN();}

}
MMK recordTask=((WJK)((FJH)hj.PB).SI).LB((BKK)null,(DKK)null,VVI.I);
if(recordTask!=null&&!batching){
hl=recordTask;
recordTask.FE();
hl=UVI.I;}

// Bit 1 set and bit 2 clear: the list is saved in bulk, and the task is marked done only if that
// save succeeds.
if(((int)((UJK)hj.PB).OB&3)==1)
{
recordTask=((WJK)hj.PB).LB(new BKK(this.SetErrorInfo),(DKK)null,VVI.I);
if(recordTask!=null){
hl=recordTask;
if(recordTask.FE()){
((WTI)this).State=XTI.DB;}

hl=UVI.I;}

else{((WTI)this).State=XTI.DB;}

}
else if(!batching)
{((WTI)this).State=XTI.DB;}

}
finally{
// A cancel discards the open batch; otherwise the rest is flushed, and a flush that succeeds marks
// the task done. Any exit that leaves the state other than DB, including an early return on cancel,
// rolls back unsaved items and records.
if(batching){
if(hk.EB){
batch.BN();}

else{
hl=batch.DN((BKK)null,VVI.I);
if(hl.FE()){
((WTI)this).State=XTI.DB;}
hl=UVI.I;
}
}
if(((WTI)this).State!=XTI.DB){
RYI.I(hj.PB.KL).RejectChanges();
RYI.I(((FJH)hj.PB).SI).RejectChanges();
}
}
}
/// <summary>
/// Records are matched to target records by title, ignoring case. A link is added only for records
/// that already link to the source item.
/// </summary>
private void CopyRecordLinks(ZIH sourceItem, ZIH targetItem, bool batching)
{
VNH target=hj.PB;
if((object)sourceItem==null||(object)targetItem==null){
return ;}

LNH targetRecords=KYI.I;
if(target!=null){
targetRecords=((FJH)target).SI;
if(((QJK)((FJH)target).SI).SyncState!=(RJK)2){
hl=((QJK)((FJH)target).SI).KB((BKK)null,VVI.I);
hl.FE();
hl=UVI.I;}

}
if(targetRecords==null){
return ;}

LNH sourceRecords=KYI.I;
if(((FJH)hi.PB).SI!=null){
sourceRecords=((FJH)hi.PB).SI;
if(((QJK)((FJH)hi.PB).SI).SyncState!=(RJK)2){
hl=((QJK)((FJH)hi.PB).SI).KB((BKK)null,VVI.I);
hl.FE();
hl=UVI.I;}

}
if(sourceRecords==null){
return ;}

bool saveRecords=((int)((UJK)targetRecords).OB&2)==2;
foreach(MNH sourceRecord in (IEnumerable)sourceRecords){
MNH targetRecord=MYI.I;
string title=string.Empty;
bool linked=true;
if(sourceRecord.IT!=null&&((ICollection)sourceRecord.IT).Count>0){
foreach(NNH link in (IEnumerable)sourceRecord.IT){
// Ids match if they are equal or have the same text, so ids of different types still match.
if(((object)((DNH)sourceItem).WC).Equals((object)link.OJ)||(object)((DNH)sourceItem).WC!=null&&(object)link.OJ!=null&&
((object)((DNH)sourceItem).WC).ToString().Equals(((object)link.OJ).ToString())){
title=((NJH)sourceRecord).Title;
foreach(MNH candidate in (IEnumerable)targetRecords){
if(string.Compare(((NJH)sourceRecord).Title,((NJH)candidate).Title,true)==0){
targetRecord=candidate;
title=((NJH)sourceRecord).Title;
break;
}
}
break;
}
}
}
else{
linked=false;title=((NJH)sourceRecord).Title;
foreach(MNH candidate in (IEnumerable)targetRecords){
if(string.Compare(((NJH)sourceRecord).Title,((NJH)candidate).Title,true)==0){
targetRecord=candidate;
break;
}
}
}
// A missing record is created only if it has a title, and it is saved at once unless batching.
if(targetRecord==null){
if(!string.IsNullOrEmpty(title)){
targetRecord=targetRecords.JB(title);if(saveRecords){
hl=((YJK)targetRecord).LB((DKK)null,VVI.I);
if(hl!=null&&!batching){
hl.FE();}

hl=UVI.I;}

}
}
if(targetRecord!=null){
if(linked){
targetRecord.IT.JB((object)((DNH)targetItem).WC);}

}
}
}
/// <summary>
/// This is a single pass. Each case-insensitive clash renames the name through JUI.pj, and later
/// items are checked against the new name, but earlier items are not checked again.
/// </summary>
private string GetUniqueName(WNH items, string name)
{
string result=name;
if(items!=null){
foreach(XNH item in (IEnumerable)items){
if(string.Compare(((XIH)item).JC,result,true)==0){
result=JUI.pj(result);}
}
}
return result;
}
private ZIH CreateTargetItem(ZIH sourceItem, bool batching)
{
VNH target=hj.PB;
string sourceName=((XIH)sourceItem).JC;
string targetName=sourceName;
string extension=Path.GetExtension(((XIH)sourceItem).NC);
// The source name is kept only if both sides set bit 1 of IB. Otherwise it is rebuilt from GC and
// the extension.
bool targetKeepsNames=((int)((IJH)target).IB&1)==1;
bool sourceKeepsNames=((int)((IJH)hi.PB).IB&1)==1;
bool keepName=!sourceKeepsNames?false:targetKeepsNames;
if(!keepName){
targetName=QVI.I(((WIH)sourceItem).GC,extension);}

targetName=YTK.I(targetName,'_');
// When JUI.I rejects the source name, the extension becomes the target's FormatExt.
bool convert=!JUI.I(((IJH)target).GB,sourceName);
if(convert){
targetName=Path.ChangeExtension(targetName,((IJH)target).HB.FormatExt);}

targetName=GetUniqueName(target.KL,targetName);
ZIH created=target.KL.JB(targetName,((YIH)sourceItem).TK);
// A failed copy returns null, so the caller neither links nor counts the item.
if(created!=null&&!DoTransferFile((XIH)sourceItem,(XIH)created,sourceName,targetName,(IJH)target,convert,batching)){
return null;}

return created;
}
public override long BB
{
get{return hn;
}
}
public override long CB
{
get{return targetSize;
}
}
}
}
