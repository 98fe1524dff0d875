// Stand-in for the pooling package namespace PathologicalGames: src/ imports it and uses nothing in it.
namespace PathologicalGames { }
