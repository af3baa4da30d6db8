/*
 * Lists the product brandings an application can carry, with Unknown as the last member.
 */
namespace QuareVel.ApplicationManagement.Model;

public enum ApplicationBranding
{
	QuareVel,
	Jaltatec,
	Zalrorio,
	OneZalrorio,
	Biologic,
	PrimaBaseTitre,
	PrimaCheck,
	Zalrorio1,
	Zalrorio2,
	Zalrorio3,
	Zalrorio4,
	PathQ,
	Madsen,
	Inventis,
	Echo,
	PathClassic,
	Pulse,
	Aiden_2_1,
	Aiden_2_2,
	PrisariaUk,
	Unknown
}
