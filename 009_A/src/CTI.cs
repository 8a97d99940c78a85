using System;
using System.Collections.Generic;
namespace A{[System.ComponentModel.DesignerCategoryAttribute("Code")]
internal class CTI:WTI
{public CTI(int I,LMH Z,LMH AB,KTI BB)
:base(I,Z,AB,BB)
{
hm=(YQK)128;
}
protected override void I()
{
base.Text=AWM.I(KVI.I(11997),KVI.I(6412));base.Total=((hi.SB!=null)?((ICollection<IKH>)hi.SB.QD).Count:0);
}
public override void Z()
{
base.State=XTI.Z;
YMH targetSet=IXI.I(hj.SB);
if(targetSet!=null){
ZMH mode=(ZMH)1;
if(hk.FB){
mode=(ZMH)3;}

hl=targetSet.CB(mode,(BKK)null,VVI.I);
if(hl!=null){
((ZALRELIN.Device.IAsyncTaskEvents)hl).StepChanged+=new QNK(this.ExceptionHandle);
hl.FE();
hl=UVI.I;}

}
base.Z();
}
public override bool AB()
{
base.State=XTI.Z;
if(hi.SB!=null)
{
if(((QJK)hi.SB).SyncState!=(RJK)2){
FUI.I(KVI.I(12036));
hl=((QJK)hi.SB).KB((BKK)null,VVI.I);
hl.FE();
hl=UVI.I;}

}
if(hk.EB){
return false;}

YMH targetSet=IXI.I(hj.SB);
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

base.State=XTI.AB;
if(hk.EB){
return false;}

return TransferMessages();
}
/// <summary>
/// The batch size defaults to 100 unless fast sync supplies ZM.
/// </summary>
private bool TransferMessages()
{
base.State=XTI.BB;
bool result=true;
VJK flags=((UJK)hj.SB).OB;
bool fastSync=((int)flags&4)==4;
XJK batch=PYI.I(hj.SB);
fastSync=fastSync&&!((object)batch==(object)OYI.I);
bool saveRecords=((int)flags&2)==2;
int pending=0;
int batchSize=100;
bool batching=false;
if(fastSync){
batchSize=batch.ZM;
batching=batch.AN();
}
// Groups are keyed by GC, and for a duplicate GC the first group wins.
try{Dictionary<DKH,List<IKH>>itemsByGroup=new Dictionary<DKH,List<IKH>>();
Dictionary<string,DKH>groupsById=new Dictionary<string,DKH>();
foreach(DKH group in (IEnumerable<DKH>)hi.SB.RD){
if(!groupsById.ContainsKey(((EKH)group).GC)){
groupsById.Add(((EKH)group).GC,group);
itemsByGroup.Add(group,new List<IKH>());}

}
foreach(IKH item in (IEnumerable<IKH>)hi.SB.QD){
// Stops if cancelled or if either side's AC.BD is false.
if(hk.EB||(!hj.AC.BD||!hi.AC.BD)){
base.State=XTI.EB;
return false;
}
DateTime firstTime=((HKH)item).EQ;
DateTime secondTime=((HKH)item).FQ;
if(TYI.I(firstTime,secondTime.AddSeconds(1d))){
continue;}

string groupId=((HKH)item).KQ;
// Items without KQ take the group found by JQ. An id missing from the map throws
// KeyNotFoundException.
if(string.IsNullOrEmpty(groupId)){
groupId=((EKH)hi.SB.RD.UD(((HKH)item).JQ)).GC;}

itemsByGroup[groupsById[groupId]].Add(item);}
if(result){Dictionary<string,DKH>targetGroups=new Dictionary<string,DKH>();
foreach(DKH group in (IEnumerable<DKH>)hj.SB.RD){
targetGroups.Add(((EKH)group).GC,group);}
foreach(KeyValuePair<DKH,List<IKH>>pair in itemsByGroup){
int groupNo=0;
DKH existing;
// A target group with the same GC is reused. A new group is made only if it has items; otherwise
// groupNo stays 0.
if(targetGroups.TryGetValue(((EKH)pair.Key).GC,out existing)){
groupNo=((ANH)existing).WC;
}
else if(pair.Value.Count>0){
DKH newGroup=hj.SB.RD.JB();
ZJK groupCopier=IYI.I(newGroup);
if(groupCopier!=null){
groupCopier.TD((object)pair.Key);
}
else{((EKH)newGroup).GC=((EKH)pair.Key).GC;
((EKH)newGroup).IF=((EKH)pair.Key).IF;
((EKH)newGroup).JF=((EKH)pair.Key).JF;
}
if(saveRecords)
{
MMK groupTask=((YJK)newGroup).LB((DKK)null,VVI.I);
if(!batching&&groupTask!=null){
groupTask.FE();}

}
groupNo=((ANH)newGroup).WC;
}
foreach(IKH item in pair.Value)
{
if(hk.EB||!hj.AC.BD||!hi.AC.BD){
base.State=XTI.EB;
return false;
}
IKH newItem=hj.SB.QD.JB();ZJK itemCopier=IYI.I(newItem);
if(itemCopier!=null){
itemCopier.TD((object)item);}

((HKH)newItem).JQ=groupNo;
if(saveRecords){
hl=((YJK)newItem).LB(new DKK(OnItemProgress),VVI.I);
if(!batching&&hl!=null){
hl.FE();
hl=UVI.I;}

}
if(batching){
pending++;}

// With batchSize 0, this check stops a flush after every item; no mid-run flush happens.
if(batching&&batchSize>0&&pending>=batchSize){
hl=batch.DN((BKK)null,VVI.I);
hl.FE();
hl=UVI.I;
pending=0;
batching=batch.AN();}

}
}
if(!batching&&((int)flags&2)!=2){
hl=((TJK)hj.SB.RD).LB((BKK)null,VVI.I);
if(hl!=null){
hl.FE();
hl=UVI.I;}

hl=((WJK)hj.SB.QD).LB(new BKK(OnRecordsCompleted),new DKK(OnItemProgress),VVI.I);
if(hl!=null)
{
if(hl.FE()){base.State=XTI.DB;
result=true;}

else{base.State=XTI.EB;
result=false;
}
}
}
}
}
finally{
// The flush result overrides result, so a failed flush returns false.
if(batching){
if(hk.EB){
batch.BN();}

else{
hl=batch.DN(new BKK(OnBatchCompleted),VVI.I);
if(hl!=null){
if(hl.FE()){base.State=XTI.DB;
result=true;}

else{base.State=XTI.EB;
result=false;
}
}
}
}
}
return result;
}
/// <summary>
/// Tops progress up to the total. Example: 7 of 10 done adds 3.
/// </summary>
private void OnRecordsCompleted(object sender, CKK e)
{
if(e.IB==(AKK)1){
if(this.MaxProgress<this.Total){
this.SetProgress(this.Total-this.MaxProgress,true);}

}
}
private void OnItemProgress(object sender, EKK e)
{
if(((CKK)e).IB==(AKK)1){
this.SetProgress(1, true);}

base.GB(this,new System.ComponentModel.ProgressChangedEventArgs(this.MaxProgress,(object)this));
}
/// <summary>
/// A failed batch rolls back both groups and items.
/// </summary>
private void OnBatchCompleted(object sender, CKK e)
{
if(e.IB==(AKK)1){
base.State=XTI.DB;}

else{
base.State=XTI.EB;
RYI.I(hj.SB.RD).RejectChanges();
RYI.I(hj.SB.QD).RejectChanges();
}
}
}
}
