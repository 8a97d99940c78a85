using System;
using System.Collections.Generic;
namespace A{[System.ComponentModel.DesignerCategoryAttribute("Code")]
public class DTI:WTI
{public DTI(int I,LMH Z,LMH AB,KTI BB)
:base(I,Z,AB,BB)
{
hm=(YQK)4;
}
protected override void I()
{
base.Text=AWM.I(KVI.I(12105),KVI.I(6492));base.Total=((hi.TB!=null)?((ICollection<QKH>)hi.TB.LE).Count:0);
}
public override void Z()
{
base.State=XTI.Z;
YMH targetSet=IXI.I(hj.TB);
if(targetSet!=null){
ZMH mode=(ZMH)1;
if(hk.FB)
{
mode=(ZMH)3;
}

hl=targetSet.CB(mode,(BKK)null,VVI.I);
if(hl!=null){
((ZALRELIN.Device.IAsyncTaskEvents)hl).StepChanged+=new QNK(this.ExceptionHandle);
hl.FE();hl=UVI.I;}

}
base.Z();
}
/// <summary>
/// The cancel check is inside TransferPhotos.
/// </summary>
public override bool AB()
{
return TransferPhotos();
}
private bool TransferPhotos()
{
base.State=XTI.Z;
YMH targetSet=IXI.I(hj.TB);
if(targetSet!=null)
{
ZMH mode;
if(hk.FB){
mode=(ZMH)3;}

else{
mode=(ZMH)1;}

hl=targetSet.BB(mode,(BKK)null,VVI.I);
if(hl!=null){
hl.FE();
}
hl=UVI.I;}
base.State=XTI.AB;
if(hk.EB){
return false;}

base.State=XTI.BB;
bool saveRecords=((int)((UJK)hj.TB.LE).OB&2)==2;
NKH source=hi.TB;
foreach(QKH photo in (IEnumerable<QKH>)source.LE){
if(hk.EB||!hj.AC.BD||!hi.AC.BD)
{
base.State=XTI.EB;
return false;
}
QKH created=hj.TB.LE.JB(photo.SN,photo.WN,photo.RK,photo.VQ);
FUI.I(KVI.I(12142));
// Progress counts only photos whose own save succeeded.
if(saveRecords){
hl=((YJK)created).LB((DKK)null,VVI.I);
bool saved=hl.FE();
hl=UVI.I;
if(saved){
this.SetProgress(1, true);}

}
base.GB(this,new System.ComponentModel.ProgressChangedEventArgs(0,(object)this));}
// Bit 1 set and bit 2 clear: one bulk save, and on success the full source count is added. If that
// save fails, the state stays short of DB, yet the method still returns true.
if(((int)((UJK)hj.TB.LE).OB&3)==1){
MMK saveTask=((TJK)hj.TB.LE).LB(new BKK(this.SetErrorInfo),VVI.I);
hl=saveTask;
if(saveTask!=null)
{
if(saveTask.FE()){
this.SetProgress(((ICollection<QKH>)hi.TB.LE).Count,true);
base.State=XTI.DB;}

}
hl=UVI.I;}
else
{
base.State=XTI.DB;}

return true;
}
}
}
