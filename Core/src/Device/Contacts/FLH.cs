namespace A
{
	/// <summary>
	/// A contact. RT opens an edit and TT ends it. Its names and texts (KF, LF and MF make it; NF is
	/// its shown name), its account (IF type, JF name), photo QF, and its field lists: phones BG,
	/// other numbers JG, e-mails AG, instant messengers FG, web addresses CG, dates IG, postal
	/// addresses DG, workplaces EG, notes GG, memos HG and group memberships ZF.
	/// </summary>
	public interface FLH : XVD, ANH
	{
		string IF { get; set; }

		string JF { get; set; }

		string KF { get; set; }

		string LF { get; set; }

		string MF { get; set; }

		string NF { get; set; }

		string PF { get; set; }

		byte[] QF { get; set; }

		string RF { get; set; }

		string SF { get; set; }

		string TF { get; set; }

		string UF { get; set; }

		string VF { get; set; }

		string WF { get; set; }

		string XF { get; set; }

		string YF { get; set; }

		string BD { get; set; }

		KLH BG { get; }

		KLH JG { get; }

		KLH AG { get; }

		KLH FG { get; }

		LLH CG { get; }

		OLH IG { get; }

		PLH DG { get; }

		NLH EG { get; }

		MLH GG { get; }

		MLH HG { get; }

		TLH ZF { get; }

		void RT();

		void TT();
	}
}
